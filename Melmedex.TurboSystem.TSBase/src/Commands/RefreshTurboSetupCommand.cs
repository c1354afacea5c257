/*
 * Finds the first TurboSetup object stored in the referenced Turbo Setup cell and refreshes it.
 * The read lock covers only the lookup in the container, and Refresh runs after the lock has been
 * released.
 */
using System.IO;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.TurboSystem.TSBase.Data;

namespace Melmedex.TurboSystem.TSBase.Commands
{
    /// <summary>
    /// Command to refresh data in a Turbo Setup Cell
    /// </summary>
    [Command("RefreshTurboSetup", Namespace = "Turbo")]
    public class RefreshTurboSetupCommand : ICommand
    {
        /// <summary>
        /// Container representing the cell to be refreshed
        /// </summary>
        [Parameter]
        public DataContainerReference Container;

        public void Execute(IFullContext context)
        {
            TurboSetup setup = null;
            using (context.ContainerReadLock(Container))
            {
                DataObjectContainer objectContainer = context.Project.GetContainerObject(Container, TSBaseAddin.ContainerKey);
                foreach (var data in objectContainer.GetDataObjectsByType<TurboSetup>())
                {
                    // The first TurboSetup found is used, and the loop stops there, so later
                    // matches never get refreshed.
                    setup = data;
                    break;
                }
            }
            // Reached with null when the cell holds no TurboSetup objects, which aborts the
            // command.
            if (setup == null)
            {
                throw new InvalidDataException("No TurboSetup object found in Turbo Setup cell.");
            }
            setup.Refresh(context);
        }
    }
}
