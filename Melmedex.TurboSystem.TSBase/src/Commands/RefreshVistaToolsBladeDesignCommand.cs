using Melmedex.Core.DataSpecs;
using Melmedex.Core.Commands;
using Melmedex.Core.ProgressMonitoring;
using Melmedex.Core.DataModel.DataObjects;

using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.TurboSystem.TSBase.Data;

namespace Melmedex.TurboSystem.TSBase.Commands
{
    /// <summary>
    /// This command class refreshes the Vista tools input data from the upstream cell
    /// </summary>
    [Command("RefreshVistaToolsBladeDesign", Namespace = "Turbo", Exposure = ExposureLevel.Private)]
    public class RefreshVistaToolsBladeDesignCommand : ICommand
    {
        /// <summary>
        /// Container representing the cell to be updated
        /// </summary>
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
            // Stays null when no VistaToolsDataObject is found in the container, and Refresh below
            // is then called on null.
            VistaToolsDataObject VistaTools = null;
            using (context.ContainerReadLock(Container))
            {
                // Only the first VistaToolsDataObject in the container is used; the loop breaks as
                // soon as one matches.
                foreach (DataObject dataObj in context.Project.GetContainerObject(Container, TSBaseAddin.ContainerKey).GetAllDataObjects())
                {
                    if (dataObj is VistaToolsDataObject)
                    {
                        VistaTools = (VistaToolsDataObject)dataObj;
                        break;
                    }
                }
            }

            // Refresh runs after the read lock is released, so it is not done while this command
            // holds the container read lock.
            VistaTools.Refresh(context);
        }
    }
}
