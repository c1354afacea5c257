using Melmedex.Core.DataSpecs;
using Melmedex.Core.Commands;
using Melmedex.Core.ProgressMonitoring;


using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataModel.ProjectSystem;

namespace Melmedex.TurboSystem.TSBase.Commands
{
    /// <summary>
    /// Reinitialize TurboGridMesh singleton. 
    /// - Called when Mesh_Blade_Design cell is edited and changes are committed.
    /// - Since blade row selection can be changed by using Meridional view, the control flow of 
    ///   “Mesh_Blade_Design” has been modified by re-running BGScriptGenerator command after Automation sets 
    ///   the blade row selection in mesh data this command triggers a reinitialization to the TurboGridMesh singleton 
    ///   so that Automation will use blade row designs from the active/enabled TurboDesign cell
    /// </summary>
    [Command("ReinitializeTurboGridMesh", Namespace = "Turbo", Exposure = ExposureLevel.Private)]
    public partial class ReinitializeTurboGridMeshCommand : ICommand
    {
        [Parameter]
        public DataContainerReference Container;

        /// <summary>
        /// Actual method to be called when command is invoked using context.Invoke
        /// </summary>
        /// <param name="context">Command Context.
        /// Commands should not hold state unless context.IsPersistent is true</param>
        /// <remarks>Command is responsible for transforming the inputs into correct format and call the intended method (business logic)</remarks>
        public void Execute(IFullContext context)
        {
            DataReference meshBladeDesignReference;
            int selectedBlade;
            using (context.ContainerReadLock(Container))
            {
                // Takes the first data reference of the container as the mesh blade design data;
                // an empty container makes this index fail.
                meshBladeDesignReference = context.Project.GetAllDataReferences(Container)[0];
                ////Read from and write to mesh-blade-design cell
                selectedBlade = (int)context.Project.GetProperty(meshBladeDesignReference, "SelectedBladerowNum");
            }

            // Reinitializing the container can reset its properties, so the blade row number is
            // read before this call and written back after it.
            Melmedex.CFX.Foundation.Commands.ReinitializeContainerCommand.InvokeAndWait(Container);

            // A write lock is taken only after reinitialization has finished, because the three
            // properties are set on the reinitialized data.
            using (context.ContainerWriteLock(Container))
            {

                //With the validation checks being done in editor, it is good to set the IgnoreBladeNamesInINF as true.
                context.Project.SetProperty(meshBladeDesignReference, "IgnoreBladeNamesInINF", true);
                // Restores the blade row read before reinitialization so the user's selection
                // survives it.
                context.Project.SetProperty(meshBladeDesignReference, "SelectedBladerowNum", selectedBlade);
                // The prefix follows the selected row number, for example row 2 gives "Row2".
                context.Project.SetProperty(meshBladeDesignReference, "MeshNamePrefix", "Row" + selectedBlade.ToString());

            }
        }
    }
}
