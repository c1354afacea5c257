/*
 * Finds the first PerformanceMap stored in the given container and asks it to update itself. The
 * search runs under a read lock on the container, while the update runs after that lock is
 * released. If no map is found, the command stops with an InvalidDataException.
 */
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;

using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.ProgressMonitoring;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.Messaging;
using Melmedex.TurboSystem.TSBase.Data;


namespace Melmedex.TurboSystem.TSBase.Commands
{
    [Command("UpdatePerformanceMap", Namespace = "Turbo", Exposure = ExposureLevel.Ignored)]
    public class UpdatePerformanceMapCommand : ICommand
    {
        /// <summary>
        /// Container representing the cell to be updated
        /// </summary>
        [Parameter]
        public DataContainerReference Container;

        public void Execute(IFullContext context)
        {
            PerformanceMap pMap=null;
            // Only the search is inside the lock, because pMap.Update is called after this using
            // block ends.
            using (context.ContainerReadLock(Container))
            {
                var pMapContainer = (DataObjectContainer)context.Project.GetContainerObject(Container, TSBaseAddin.ContainerKey);
                // Only the first match is used, so any further PerformanceMap objects in the
                // container are ignored.
                foreach (var p in pMapContainer.GetDataObjectsByType<PerformanceMap>())
                    {
                        pMap = p;
                        break;
                    }
            }
            if (pMap == null)
            {
                throw new System.IO.InvalidDataException("No PerformanceMap object found in Performance Map cell.");
            }

            pMap.Update(context);

        }

    }

}
