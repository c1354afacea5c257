/*
 * Defines a transfer provider that, when copied into another container, builds a same-named
 * provider there. If its transfer data object binds as an ExternalDataCdbOutput, the new provider
 * receives that object's own copy into the same container, made with the same copy arguments. Data
 * connections are obtained by adding a new connection for the requested transfer type.
 */
using System;

using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.FileManagement.Queries;
using Melmedex.Core.FileManagement.Commands;
using Melmedex.Core;
using Melmedex.Core.Commands;
using Melmedex.Addins.Infrastructure.DataTransfer;
using Melmedex.Addins.Infrastructure.Interfaces;

namespace Melmedex.Addins.Infrastructure.ExternalDataDataTransfer
{
    /// <summary>
    /// Provider class for the External Data Cdb data transfer
    /// </summary>
    [DataEntity("ExternalDataCdbOutputProvider", Exposure = ExposureLevel.Exposed, Usage = SpecUsage.Input)]
    public sealed class ExternalDataCdbOutputProvider : DataTransferProvider, ICopyableToContainer
    {
        /// <summary>
        /// Data entity type
        /// </summary>
        public const string Type = "ExternalDataCdbOutputProvider";

        public ExternalDataCdbOutputProvider(string name) : base(name) { }

        public ExternalDataCdbOutputProvider(string name, DataObjectContainer container) : base(name, container) { }

        #region Public Methods
        #region ICopyableToContainer
        DataReference ICopyableToContainer.CopyToContainer(DataObjectContainer container, object copyArgs)
        {
            // The copy keeps this provider's Name but lives in the target container, and it has no
            // transfer data object until one is copied below.
            ExternalDataCdbOutputProvider newTransferProvider = new ExternalDataCdbOutputProvider(Name, container);
            if (TransferDataObject != null)
            {
                // TryBind can yield null when the stored reference does not resolve to an
                // ExternalDataCdbOutput. In that case the new provider is returned without
                // transfer data instead of failing.
                ExternalDataCdbOutput type = CurrentContext.AsQueryContext.Project.TryBind<ExternalDataCdbOutput>(TransferDataObject);
                if(type != null)
                {
                    // this a transfer object can only ever be in a single transfer so we are safe to take the input its data
                    newTransferProvider.TransferDataObject = type.CopyToContainer(container, copyArgs);
                }
            }

            return newTransferProvider.GetDataReference();
        }
        #endregion
        #endregion

        #region Protected Methods
        protected internal override Guid AcquireDataConnection(string transferDataType)
        {
            // Each call adds a new connection for the given transfer type and returns the Guid
            // that AddDataConnection produces; no existing connection is looked up for reuse.
            return AddDataConnection(transferDataType);
        }
        #endregion
    }
}
