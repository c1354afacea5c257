/*
 * Declares a hidden data entity, derived from TransferDataObject, that carries a persisted
 * dictionary mapping string keys to lists of strings. Both constructors pass their arguments
 * straight to the base class. Retrieval returns the object's own data reference instead of
 * building new data.
 */
namespace Melmedex.TurboSystem.TSBase.Data
{
    using Melmedex.CFX.Foundation.Data;
    using Melmedex.Core.Commands;
    using Melmedex.Core.DataModel;
    using Melmedex.Core.DataModel.DataObjects;
    using Melmedex.Core.DataSpecs;
    using System;
    using System.Collections.Generic;

    [DataEntity("VistaCCDBladeDesignProvider", Usage=SpecUsage.Hidden, Exposure=ExposureLevel.Hidden)]
    public class VistaCCDBladeDesignProvider : TransferDataObject
    {
        /// <summary>
        /// Marked persistent but hidden, so the dictionary is stored with the object without being
        /// shown as an ordinary input.
        /// </summary>
        [Spec(Exposure=ExposureLevel.Hidden, Usage=SpecUsage.Display, IsPersistent=true)]
        public Dictionary<string, List<string>> TransferData;

        public VistaCCDBladeDesignProvider(string name, DataObjectContainer container) : base(name, container)
        {
        }

        public VistaCCDBladeDesignProvider(DataReference sourceRef, DataObjectContainer container) : base(sourceRef, container)
        {
        }

        /// <summary>
        /// Ignores both the context and the connection key.
        /// </summary>
        protected override DataReference DoRetrieveData(IFullContext context, Guid connectionKey)
        {
            return base.GetDataReference();
        }
    }
}
