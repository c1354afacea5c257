/*
 * Defines a transfer provider that, when copied into another container, builds a same-named
 * provider there. If its transfer data object binds as an ExternalDataMaterialFieldDataOutput, the
 * new provider receives that output's copy into the same container, so the transfer file is
 * duplicated into the destination working directory. Data connections are obtained by adding a new
 * connection for the requested transfer type.
 */
using System;

using Melmedex.Addins.Infrastructure.DataTransfer;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataSpecs;
using Melmedex.Core;
using Melmedex.Core.Commands;
using Melmedex.Utilities;
using Melmedex.Addins.Infrastructure.Exceptions;
using Melmedex.Addins.Infrastructure.Interfaces;

namespace Melmedex.Addins.Infrastructure.ExternalDataDataTransfer
{
    /// <summary>
    /// Provider class for the External Data Material field data transfer
    /// </summary>
    [DataEntity("ExternalMaterialFieldDataSetup", Exposure = ExposureLevel.Exposed, Usage = SpecUsage.Input)]
    public sealed class ExternalDataMaterialFieldDataProvider : DataTransferProvider, ICopyableToContainer
    {
        /// <summary>
        /// Data entity type
        /// </summary>
        public const string Type = "ExternalMaterialFieldDataSetup";

        public ExternalDataMaterialFieldDataProvider(string name) : base(name) { }

        public ExternalDataMaterialFieldDataProvider(string name, DataObjectContainer container) : base(name, container) { }

        #region Public Methods
        #region ICopyableToContainer
        DataReference ICopyableToContainer.CopyToContainer(DataObjectContainer container, object copyArgs)
        {
            // The new provider has this one's Name and the target container, and it starts with no
            // transfer data object.
            ExternalDataMaterialFieldDataProvider newTransferProvider = new ExternalDataMaterialFieldDataProvider(Name, container);
            if (TransferDataObject != null)
            {
                // When binding fails, the copy is returned without transfer data. When it
                // succeeds, the output's CopyToContainer receives the same copyArgs, which must
                // then be CopyToContainerArguments or the copy throws. Without a transfer data
                // object, copyArgs is never examined.
                ExternalDataMaterialFieldDataOutput type = CurrentContext.AsQueryContext.Project.TryBind<ExternalDataMaterialFieldDataOutput>(TransferDataObject);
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
            // Each call adds a new connection for the requested transfer type and returns its
            // Guid, without checking for an existing one.
            return AddDataConnection(transferDataType);
        }
        #endregion
    }
}
