using System;
using Melmedex.Addins.Infrastructure.DataTransfer;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;

namespace Melmedex.EngineeringData.Commands
{
    using Core = Melmedex.Core;
    /// <summary>
    /// Commands to retrieve transfer data 
    /// </summary>
    [Command("RetrieveData", Exposure = Core.DataSpecs.ExposureLevel.Public)]
    public class RetrieveTransferData : ICommand
    {
        /// <summary>
        /// Data reference
        /// </summary>
        [Parameter]
        public DataReference Entity;

        /// <summary>
        /// Connection key.
        /// </summary>
        [Parameter]
        public Guid ConnectionKey;

        /// <summary>
        /// Data reference
        /// </summary>
        [Parameter(IsReturnValue = true)]
        public Output<DataReference> Data;

        /// <summary>
        /// Execute the command
        /// </summary>
        /// <param name="context">Full Context</param>
        public void Execute(IFullContext context)
        {
            // Both the entity and the connection key are passed to the helper, so the same pair
            // must later be given to ReleaseTransferConnection to free this transfer.
            var refData = TransferDataHelper.RetrieveData(context, Entity, ConnectionKey);
            // Data is assigned only when the helper returns a reference; if it returns null, the
            // output is left unset rather than set to null.
            Output.SetIfNotNull(Data, refData);
        }
    }

    /// <summary>
    /// Commands to release transfer connection
    /// </summary>
    [Command("ReleaseTransferConnection", Exposure = Core.DataSpecs.ExposureLevel.Public)]
    public class ReleaseTransferConnection : ICommand
    {
        /// <summary>
        /// Data reference
        /// </summary>
        [Parameter]
        public DataReference Entity;

        /// <summary>
        /// Connection key.
        /// </summary>
        [Parameter]
        public Guid ConnectionKey;

        /// <summary>
        /// Execute.
        /// </summary>
        /// <param name="context"></param>
        public void Execute(IFullContext context)
        {
            // Call this only after the retrieved data is no longer needed, using the same entity
            // and connection key that were given to RetrieveData.
            TransferDataHelper.ReleaseDataConnection(context, Entity, ConnectionKey);
        }
    }
}
