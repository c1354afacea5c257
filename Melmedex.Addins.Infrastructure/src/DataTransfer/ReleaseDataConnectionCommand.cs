using System;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataSpecs;

namespace Melmedex.Addins.Infrastructure.DataTransfer
{
    /// <summary>
    /// This command asks a data type provider to release data connection that has been established previously
    /// </summary>
    [Command(Namespace = "Addins.Infrastructure", Exposure = ExposureLevel.Framework)]
    public class ReleaseDataConnectionCommand : ICommand
    {
        /// <summary>
        /// Executes the command.
        /// </summary>
        /// <param name="context">
        /// Execution context for the command.
        /// </param>
        public void Execute(IFullContext context)
        {
            // The provider stays null if binding throws InvalidCastException, and the command then
            // does nothing. Any other exception propagates.
            DataTransferProvider provider = null;
            try
            {
                provider = context.Project.Bind<DataTransferProvider>(this.Entity);
            }
            catch (InvalidCastException)
            {
                // The transfer provider entity might have been obsoleted and unable to be bound.
            }

            if (provider != null)
            {
                // The key is passed unchanged. Deciding which connection it matches is left to the
                // provider.
                provider.ReleaseDataConnection(this.ConnectionKey);
            }
        }

        /// <summary>
        /// Reference to the entity responsible for serving this connection
        /// </summary>
        [Parameter]
        public DataReference Entity;

        /// <summary>
        /// Connection key to be released
        /// </summary>
        [Parameter]
        public Guid ConnectionKey;
    }
}
