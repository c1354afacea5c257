using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.ProgressMonitoring;
using Melmedex.CFX.Foundation.Data;
using Melmedex.TurboSystem.TSBase.Data;

namespace Melmedex.TurboSystem.TSBase.Commands
{
    [Command("DuplicateTurboMeshUserData", Namespace = "Turbo", Exposure = Melmedex.Core.DataSpecs.ExposureLevel.DynamicInterface)]
    public partial class DuplicateTurboMeshUserDataCommand : ICommand
    {
        /// <summary>
        /// The target cell that receives the copied states.
        /// </summary>
        [Parameter]
        public DataContainerReference Container;
        /// <summary>
        /// The cell whose states are copied.
        /// </summary>
        [Parameter]
        public DataContainerReference SourceContainer;

        /// <summary>
        /// Note we don't save __after__ duplicating the data because doing this
        /// automatically would interfere with the behaviour of the user filling
        /// in the data for the target mesh, since 
        /// </summary>
        public void Execute(IFullContext context)
        {
            // Get a reference to the TurboMesh's user data in the Source container
            DataReference sourceTurboMesh = null;
            using (((IReadLockContainer)context).ContainerReadLock(SourceContainer))
            {
                foreach (var r in context.Project.GetDataReferencesByType(SourceContainer, "TurboMeshProperties"))
                {
                    // Only the last reference found is kept, so if the source has several
                    // TurboMeshProperties the last one wins; if it has none, this stays null.
                    sourceTurboMesh = r;
                }
            }
            
                // Get a reference to the TurboMesh's user data in the target container
                DataReference targetTurboMesh = null;
                using (((Melmedex.Core.Commands.IReadLockContainer)context).ContainerReadLock(Container))
                {
                    foreach (var r in context.Project.GetDataReferencesByType(Container, "TurboMeshProperties"))
                    {
                        // As with the source, the last match is kept, and null means the target
                        // data is created below.
                        targetTurboMesh = r;
                    }
                }

                // With no source data the command does nothing, and the target's data is not
                // created either.
                if (sourceTurboMesh != null)
                {
                    // Get the object, if its editor is open, save its data
                    var sourceCont = (DataObjectContainer)context.Project.GetContainerObject(SourceContainer, TSBaseAddin.ContainerKey);
                    SourceDataObject sourceObj;
                    using (((Melmedex.Core.Commands.IReadLockContainer)context).ContainerReadLock(SourceContainer))
                        sourceObj = sourceCont.GetDataObject<TurboMesh>(sourceTurboMesh.Name);
                    // Open edits are saved first so that the states read below include them rather
                    // than the last saved values.
                    if (sourceObj.EditorOpen()) sourceObj.SaveAllData(context);

                    // Create the TurboMesh's user data if not created already
                    if (targetTurboMesh == null)
                    {
                        var targetCont = (DataObjectContainer)context.Project.GetContainerObject(Container, TSBaseAddin.ContainerKey);
                        // Creating the data changes the target container, so it needs a write
                        // lock, not a read lock.
                        using (((IWriteLockContainer)context).ContainerWriteLock(Container))
                        {
                            // The new data is named after the target container plus " Source", for
                            // example "Row 1 Source".
                            var obj = new TurboMesh(Container.Name + " Source", targetCont);
                            targetTurboMesh = obj.GetDataReference();
                        }
                    }

                    // Assign the states
                    using (((IReadLockContainer)context).ContainerReadLock(SourceContainer))
                        using (((IWriteLockContainer)context).ContainerWriteLock(Container))
                        {
                            // The source read lock and target write lock are both held so neither
                            // side changes partway through copying the three states.
                            context.Project.SetProperty(targetTurboMesh, "GeneralState", context.Project.GetProperty(sourceTurboMesh, "GeneralState"));
                            context.Project.SetProperty(targetTurboMesh, "TopologyState", context.Project.GetProperty(sourceTurboMesh, "TopologyState"));
                            context.Project.SetProperty(targetTurboMesh, "MeshState", context.Project.GetProperty(sourceTurboMesh, "MeshState"));
                        }

                }
            
        }
    }
}
