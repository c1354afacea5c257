/*
 * Registers a user-visible, read-only data transfer provider entity named
 * "SystemCouplingSetupData"; all behavior comes from DataTransferProvider.
 */
using Melmedex.Addins.Infrastructure.DataTransfer;
using Melmedex.Addins.Infrastructure.Interfaces;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core;
using Melmedex.Core.DataSpecs;

namespace Melmedex.Addins.Infrastructure.SystemCouplingDataTransfer.SystemCouplingDataTransferProvider
{
    /// <summary>
    /// This provider serves as the Data Transfer Provider of Sdt Setup file.
    /// </summary>
    [DataEntity(
        "SystemCouplingSetupData",
        Exposure = ExposureLevel.UserVisible,
        Usage = SpecUsage.Read)]
    public sealed class SystemCouplingSetupDataTransferProvider : DataTransferProvider
    {
        /// <summary>
        /// Constructor without a container, passing only the name to the base.
        /// </summary>
        public SystemCouplingSetupDataTransferProvider(string name) :
            base(name)
        {
        }

        /// <summary>
        /// Also hands the container to the base.
        /// </summary>
        public SystemCouplingSetupDataTransferProvider(string name, DataObjectContainer container) :
            base(name,container)
        {
        }
    }
}
