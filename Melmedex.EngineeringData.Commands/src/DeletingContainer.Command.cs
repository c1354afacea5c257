/*
 * Tears down an engineering-data container before it is deleted, all under a write lock on that
 * container. Execute first makes sure the library is initialized, then releases every data
 * connection the container holds, choosing the release path by the connection key's type. For
 * material containers it resets material state and deletes each material while also holding the
 * graphing and curve-fit write locks. Finally it notifies the library manager, drops the container
 * from the cache, and detaches and unregisters every file tied to the container.
 */
using System;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataSpecs;
using Melmedex.EngineeringData.Utilities.Locking;

namespace Melmedex.EngineeringData.Commands
{
    [Command("DeletingContainer", Exposure = ExposureLevel.Hidden)]
    public partial class DeletingContainerCommand
    {
        public bool _IsArgListProcessed_ = false;

        /// <summary>
        /// Reference to the container being deleted; when it is null, Execute returns without
        /// taking any lock or doing any work.
        /// </summary>
        [Parameter]
        public DataContainerReference Container;

        /// <summary>
        /// This method contains the main action of the command. It is invoked when the command executes and is
        /// responsible for updating any cached EngineeringData and performing any other tasks necessary.
        /// </summary>
        /// <param name="context">Full context for the command invocation.</param>
        public void Execute(IFullContext context)
        {
            if (Container == null)
            {
                return;
            }

            // Every step below runs inside this lock, which the using block releases when it ends,
            // even if a step throws.
            using (LockHelper.ContainerWriteLock(context, Container))
            {
                // Initialization runs here, on demand, so the container and connection lookups
                // below have an initialized library.
                if (!Addin.hasInitialized)
                {
                    InitializeEngineeringDataLibrary.ExecuteInitialize(context);
                }

                var container = Util.GetEDContainer(context, Container, false);
                var connections = Util.GetContainerConnectionsDataObject(context, container);
                // A null connections object means there is nothing to release, and the loop is
                // skipped.
                if (connections != null)
                {
                    foreach (var connection in connections.Connections)
                    {
                            // Keys of the MatML object type are released by invoking their own
                            // ReleaseDataConnection method with the entity and connection key; all
                            // other keys go through the data-transfer helper.
                            if (connection.Key.Type == Addin.MatMLObjectType)
                            {
                                //MatML Container
                                var arguments = new ArgumentDictionary();
                                arguments.Add("Entity", connection.Key);
                                arguments.Add("ConnectionKey", connection.Value);
                                context.InvokeMethodAndWait(connection.Key, "ReleaseDataConnection", arguments);
                            }
                            else
                            {
                                //AIS Container
                                Melmedex.Addins.Infrastructure.DataTransfer.TransferDataHelper.ReleaseDataConnection(context, connection.Key, connection.Value);
                            }
                    }
                }

                if (container.IsMaterialContainer)
                {
                    GetMaterialState.ResetState(context, Container);

                    using (LockingHelper.GraphingAndCurveFitContainerWriteLocks(context))
                    {
                        // for material containers, delete all materials.
                        var dataObjects = new System.Collections.Generic.List<Melmedex.Core.DataModel.DataObjects.DataObject>(container.GetDataObjectsByType("Material"));
                        // The materials were copied into a new list first, so this loop does not
                        // enumerate the container's own collection while materials are removed
                        // from it.
                        foreach (var doMaterial in dataObjects)
                        {
                            var materialReference = doMaterial.GetDataReference();
                            DeleteMaterial.DoDeleteMaterial(context, materialReference);
                        }
                    }
                }
                // Runs only after connections are released and, for material containers, the
                // materials are deleted.
                LibraryManager.Instance.ContainerIsBeingDeleted(context, container);
                EngineeringData.ContainerService.CacheManager.UnRegisterEdContainer(container.ContainerReference);
                // Detach and unregister files associated with the container
                var fileObjects = Melmedex.Core.FileManagement.Queries.GetFilesForContainerQuery.InvokeAndWait(context, Container);
                foreach (var fileReference in fileObjects)
                {
                    // Each file is first disassociated from this container and then unregistered
                    // with DoNotDelete.
                    Melmedex.Core.FileManagement.Commands.DisassociateFileWithContainerCommand.InvokeAndWait(context, fileReference, Container);
                    Melmedex.Core.FileManagement.Commands.UnregisterFileCommand.InvokeAndWait(context, fileReference, Melmedex.Core.FileManagement.Commands.DeleteIfNotUsed.DoNotDelete, true);
                }

            }
        }
    }
}
