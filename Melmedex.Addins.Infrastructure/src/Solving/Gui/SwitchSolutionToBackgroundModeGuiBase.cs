using Melmedex.Core.Commands;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.ProjectSchematic;
using Melmedex.ProjectSchematic.View;

using Melmedex.Addins.Infrastructure.Solving.Utilities;

namespace Melmedex.Addins.Infrastructure.Solving.Gui
{
    /// <summary>
    /// An abstract GUI operation based class that is capable of pushing a task to background.
    /// </summary>
    public abstract class SwitchSolutionToBackgroundModeGuiBase : Melmedex.UI.Interfaces.IGuiOperation
    {
        /// <summary>
        /// Gets the type of the container that this operation will try to push to background (CFX, FLUENT, etc.).
        /// </summary>
        protected abstract ContainerKey ContainerKey { get; }

        #region From IGuiOperationContainer

        /// <summary>
        /// Pushes to background the process if we are not in a VBA interaction.
        /// </summary>
        /// <param name="context"></param>
        public void Invoke(Melmedex.UI.GuiOperationContext context)
        {
            // The view is checked only on invoke. GuiItemCallBack does not check it, so the item
            // may be visible in views where invoking does nothing.
            if (!IsValidView(context.View))
            {
                return;
            }

            var dataContainerReference = GetDataContainerReference(context.View, context.Project);
            if (dataContainerReference == null)
            {
                return;
            }
            // BeforeInvoke throws when no foreground task is available, so InvokeCommand and
            // AfterInvoke run only after that check passes.
            BeforeInvoke(context.CommandContext, dataContainerReference);

            InvokeCommand(context.CommandContext, dataContainerReference);

            AfterInvoke(context.CommandContext, dataContainerReference);
        }

        /// <summary>
        /// Executes a given command while keeping track of its suspension state.
        /// </summary>
        /// <param name="context">The GUI context for the invocation.</param>
        /// <param name="dataContainerReference">Data container</param>
        protected abstract void InvokeCommand(Melmedex.Core.Commands.IProtectedContext context, DataContainerReference dataContainerReference);

        /// <summary>
        /// Determines whether or not the switch to background operation should be enabled or invisible.
        /// </summary>
        /// <param name="context"></param>
        public void GuiItemCallBack(Melmedex.UI.GuiInformationContext context)
        {
            var dataContainerReference = GetDataContainerReference(context.View, context.QueryContext.Project);
            if (dataContainerReference == null)
            {
                context.Visible = false;
                return;
            }

            bool isSolverTaskAvailableToPushToBackground = UpdateUtilities.IsSolverTaskAvailableToPushToBackground(dataContainerReference, ContainerKey);
            context.Visible = isSolverTaskAvailableToPushToBackground;

            if (!context.Visible)
            {
                return;
            }

            // The item stays visible but disabled until the project has a file on disk.
            context.Enabled = isSolverTaskAvailableToPushToBackground && ProjectHasBeenSaved(context);
        }

        #endregion
        /// <summary>
        /// Gets the selected <see cref="DataContainerReference"/> 
        /// </summary>
        /// <param name="view">The view.</param>
        /// <param name="project">The project.</param>
        /// <returns></returns>
        protected abstract DataContainerReference GetDataContainerReference(Melmedex.UI.Views.View view, IReadDataModel project);

        /// <summary>
        /// Actions to carry out before invoking the "run to background" command.
        /// If a run to background is performed directly from Workbench, before the 
        /// command executes, the GUI must be pushed to the background using the
        /// <see cref="VbaMethods"/> functionality.
        /// </summary>
        /// <param name="context">The context.</param>
        /// <param name="dataContainerReference">The data container reference.</param>
        protected virtual void BeforeInvoke(IProtectedContext context, DataContainerReference dataContainerReference)
        {
            if (!UpdateUtilities.IsSolverTaskAvailableToPushToBackground(dataContainerReference, ContainerKey))
            {
                // The task may have finished or moved to the background between the menu callback
                // and the click.
                throw new System.InvalidOperationException("Foreground-running solution task not found.");
            }
        }

        /// <summary>
        /// Actions to carry out after the invocation of the "run to background" command.
        /// </summary>
        /// <param name="context">The context.</param>
        /// <param name="dataContainerReference">The data container reference.</param>
        protected virtual void AfterInvoke(IProtectedContext context, DataContainerReference dataContainerReference)
        {
        }

        /// <summary>
        /// Prevent the menu item from showing up in the explore tree, and only allow in the Project Schematic pane.
        /// </summary>
        /// <param name="view"></param>
        /// <returns></returns>
        private static bool IsValidView(Melmedex.UI.Views.View view)
        {
            // Selections that are sharing slaves are excluded even inside the schematic view.
            return view is ProjectSchematicView && !view.GetSingleUISelection<IComponentSelection>().IsSharingSlave();
        }

        /// <summary>
        /// Disables option when project has not been saved yet.
        /// </summary>
        /// <param name="guiInformationContext"></param>
        /// <returns></returns>
        private static bool ProjectHasBeenSaved(Melmedex.UI.GuiInformationContext guiInformationContext)
        {
            return guiInformationContext.QueryContext.Project.FileManager.GetProjectFile() != null;
        }
    }
}
