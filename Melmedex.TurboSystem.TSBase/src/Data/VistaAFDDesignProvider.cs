/*
 * Declares a data entity that is exposed to the data model for export and persists a dictionary of
 * string lists. It can be created either by name or from a source data reference.
 */
using System;
using System.Collections.Generic;
using Melmedex.Core.DataModel;
using Melmedex.Core.Commands;
using Melmedex.Core.DataSpecs;
using Melmedex.VistaTF.DataModel;
using Melmedex.CFX.Foundation.Data;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.Units;


namespace Melmedex.TurboSystem.TSBase.Data
{
    [DataEntity("VistaAFDDesignProvider", Exposure = ExposureLevel.ToDataModel, Usage = SpecUsage.DataExport)]
    public class VistaAFDDesignProvider : TransferDataObject
    {

        /// <summary>
        /// Each key maps to a list of strings, and the dictionary is persisted with the object.
        /// </summary>
        [Spec(Usage = SpecUsage.Local, Exposure = ExposureLevel.ToDataModel, IsPersistent = true)]
        public Dictionary<string, List<string>> TransferData;

        public VistaAFDDesignProvider(string name, DataObjectContainer container) : base(name, container)
        {
        }

        public VistaAFDDesignProvider(DataReference sourceRef, DataObjectContainer container) : base(sourceRef, container)
        {
        }


        /// <summary>
        /// Retrieval returns this object's own reference without reading the context or the
        /// connection key.
        /// </summary>
        protected override DataReference DoRetrieveData(IFullContext context, Guid connectionKey)
        {


            return GetDataReference();
        }

    }
}
