/*
 * Holds a persisted, advanced-exposure transfer object whose payload maps string keys to lists of
 * strings. When its data is retrieved, it returns a reference to itself instead of fetching
 * anything through the connection.
 */
using System;
using Melmedex.CFX.Foundation.Data;
using System.Collections.Generic;
using Melmedex.Core.DataModel;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataSpecs;

namespace Melmedex.TurboSystem.TSBase.Data
{
    [DataEntity("VistaAFDMeanlineProvider", Exposure = ExposureLevel.Advanced, Usage = SpecUsage.Object)]
    public class VistaAFDMeanlineProvider : TransferDataObject
    {
        public VistaAFDMeanlineProvider(string name, DataObjectContainer container) : base(name, container)
        {
        }
        public VistaAFDMeanlineProvider(DataReference sourceRef, DataObjectContainer container) : base(sourceRef, container)
        {

        }

        /// <summary>
        /// Persisted attribute holding the transferred payload, keyed by string.
        /// </summary>
        [Spec(Usage = SpecUsage.Attribute, Exposure = ExposureLevel.Advanced, IsPersistent = true)]
        public Dictionary<string, List<String>> TransferData;

        /// <summary>
        /// Ignores context and connectionKey and returns this object's own reference from
        /// GetDataReference.
        /// </summary>
        protected override DataReference DoRetrieveData(IFullContext context,Guid connectionKey)
        {
            return GetDataReference();
        }
    }
}
