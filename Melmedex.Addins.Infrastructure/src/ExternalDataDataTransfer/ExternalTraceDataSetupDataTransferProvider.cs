/*
 * Registers ExternalTraceDataSetup as a data entity whose provider can be copied into another
 * container. A copy gets the same name in the target container. If the source has a transfer
 * object that binds in the current project as an ExternalDataTraceOutput, that output is copied
 * into the same container and attached to the new provider.
 */
using System;

using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Addins.Infrastructure.DataTransfer;
using Melmedex.Addins.Infrastructure.Interfaces;
using Melmedex.Core;

namespace Melmedex.Addins.Infrastructure.ExternalDataDataTransfer
{
    [DataEntity("ExternalTraceDataSetup", Exposure = Melmedex.Core.DataSpecs.ExposureLevel.PublicImplementation,
                                          Usage = Melmedex.Core.DataSpecs.SpecUsage.Instance)]
    public sealed class ExternalTraceDataSetupDataTransferProvider : DataTransferProvider, ICopyableToContainer
	{
		public const string Type = "ExternalTraceDataSetup";

		public ExternalTraceDataSetupDataTransferProvider(string name)
			: base(name)
		{
		}

		public ExternalTraceDataSetupDataTransferProvider(string name, DataObjectContainer container)
			: base(name, container)
		{
		}
        DataReference ICopyableToContainer.CopyToContainer(DataObjectContainer container, object copyArgs)
        {
            ExternalTraceDataSetupDataTransferProvider dataCopy =
                new ExternalTraceDataSetupDataTransferProvider(Name, container);

            if (TransferDataObject != null)
            {
                IExecutionContext executionContext = Melmedex.Core.Commands.CurrentContext.AsQueryContext;
                IProject project = executionContext.Project;
                // If binding fails, the copy is returned without a transfer object.
                ExternalDataTraceOutput traceOutput = project.TryBind<ExternalDataTraceOutput>(TransferDataObject);
                if (traceOutput != null)
                {
                    dataCopy.TransferDataObject = traceOutput.CopyToContainer(container, copyArgs);
                }
            }

            return dataCopy.GetDataReference();
        }

        /// <summary>
        /// Every request goes straight to AddDataConnection; nothing here looks for an existing
        /// connection first.
        /// </summary>
        protected override internal Guid AcquireDataConnection(string transferDataType)
		{
			return AddDataConnection(transferDataType);
		}
	}
}
