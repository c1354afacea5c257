/*
 * Registers a user-visible, read-only data transfer provider entity named
 * "SystemCouplingSolutionData", adding no behavior to DataTransferProvider.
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
    /// This provider serves as the Data Transfer Provider of Sdt Solution file.
    /// </summary>
    [DataEntity(
        "SystemCouplingSolutionData",
        Exposure = ExposureLevel.UserVisible,
        Usage = SpecUsage.Read)]
    public sealed class SystemCouplingSolutionDataTransferProvider : DataTransferProvider
    {
        /// <summary>
        /// Unlike the setup provider, this type offers only a constructor that takes a container.
        /// </summary>
        public SystemCouplingSolutionDataTransferProvider(string name, DataObjectContainer container) :
            base(name, container)
        {
        }
    }
}
