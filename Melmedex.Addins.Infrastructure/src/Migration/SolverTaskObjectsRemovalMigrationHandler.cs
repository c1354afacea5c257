/*
 * A post-migration step that deletes solver task data from every container of the configured type.
 * For each container it collects references to SolverTaskData, SolverRsmTask and SolverTaskSandbox
 * objects and binds each one. Only the objects that bind are deleted from the container, and
 * sandboxes have their task file storages removed first.
 */
namespace Melmedex.Addins.Infrastructure.Migration
{
    using System.Collections.Generic;

    using Melmedex.Addins.Infrastructure.Interfaces;
    using Melmedex.Addins.Infrastructure.StaticHelpers;
    using Melmedex.Addins.Infrastructure.Solving.Data;
    using Melmedex.Core.Addins;
    using Melmedex.Core.DataModel;
    using Melmedex.Core.DataModel.DataObjects;
    using Melmedex.Core.DataModel.ProjectSystem;
    using Melmedex.Core.Persistence;

    public class SolverTaskObjectsRemovalMigrationHandler : IPostMigrationStep
    {
        /// <summary>
        /// Passed to GetContainersByType, so it is matched as a container type.
        /// </summary>
        private string containerName;

        public SolverTaskObjectsRemovalMigrationHandler(string containerName)
        {
            this.containerName = containerName;
        }

        public void Migrate(PersistenceContext context, PersistenceScope scope, PersistableAddinBase persistableAddin, ContainerKey containerKey)
        {
            foreach (DataContainerReference cReference in context.CommandContext.Project.GetContainersByType(this.containerName))
            {
                var container = (DataObjectContainer)context.Project.GetContainerObject(cReference, containerKey);
                // The three reference lists are gathered before the lock below is taken.
                IEnumerable<DataReference> taskDataReferences = ProjectSchematicHelper.GetDataReferencesByType(context.CommandContext, cReference, "SolverTaskData");
                IEnumerable<DataReference> rsmTaskReferences = ProjectSchematicHelper.GetDataReferencesByType(context.CommandContext, cReference, "SolverRsmTask");
                IEnumerable<DataReference> sandboxReferences = ProjectSchematicHelper.GetDataReferencesByType(context.CommandContext, cReference, "SolverTaskSandbox");
                // A monitor lock on the reference instance, which only excludes other code locking
                // that same object.
                lock (cReference)
                {
                    // solver references
                    foreach (DataReference item in taskDataReferences)
                    {
                        // TryBind gives null for a reference that does not bind to the type, and
                        // such references are skipped rather than failing.
                        var std = context.Project.TryBind<SolverTaskData>(item);
                        if (std != null)
                        {
                            container.DeleteDataObject(std);
                        }
                    }

                    // Task data, then RSM tasks, then sandboxes are deleted, all within the same
                    // lock.
                    foreach (DataReference item in rsmTaskReferences)
                    {
                        var rsmTask = context.Project.TryBind<SolverRsmTask>(item);
                        if (rsmTask != null)
                        {
                            container.DeleteDataObject(rsmTask);
                        }
                    }

                    foreach (DataReference item in sandboxReferences)
                    {
                        var sandbox = context.Project.TryBind<SolverTaskSandbox>(item);
                        if (sandbox != null)
                        {
                            // remove sandbox file storages and then the dataobject
                            sandbox.DeleteTaskFileStorageObjects();
                            container.DeleteDataObject(sandbox);
                        }
                    }
                }
            }
        }
    }
}
