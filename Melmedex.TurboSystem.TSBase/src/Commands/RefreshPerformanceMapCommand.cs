/*
 * Finds the first PerformanceMap object stored in the referenced Performance Map cell and
 * refreshes it. The search runs under a read lock on the container, and Refresh is called only
 * after that lock is released.
 */
using System.IO;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.TurboSystem.TSBase.Data;

namespace Melmedex.TurboSystem.TSBase.Commands
{
    /// <summary>
    /// Command to refresh data in a Performance Map Cell
    /// </summary>
    [Command("RefreshPerformanceMap", Namespace = "Turbo")]
    public class RefreshPerformanceMapCommand : ICommand
    {
        /// <summary>
        /// Container representing the cell to be refreshed
        /// </summary>
        [Parameter]
        public DataContainerReference Container;

        public void Execute(IFullContext context)
        {
            PerformanceMap map = null;
            using (context.ContainerReadLock(Container))
            {
                DataObjectContainer objectContainer = context.Project.GetContainerObject(Container, TSBaseAddin.ContainerKey);
                foreach (var perfMap in objectContainer.GetDataObjectsByType<PerformanceMap>())
                {
                    // Only the first match is kept; any further PerformanceMap objects in the
                    // container are ignored.
                    map = perfMap;
                    break;
                }
            }
            // A container with no PerformanceMap objects leaves map null and fails the command
            // here.
            if (map == null)
            {
                throw new InvalidDataException("No PerformanceMap object found in Performance Map cell.");
            }
            map.Refresh(context);
        }
    }
}
