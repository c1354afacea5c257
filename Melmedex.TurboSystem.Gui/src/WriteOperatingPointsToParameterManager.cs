/*
 * Adds a "Write Operating Points (Beta)" context-menu command on the project schematic that runs
 * WriteOperatingPointsToParameterManagerCommand on the selected container while a busy status is
 * shown. Invoke holds the whole behaviour, but GuiItemCallBack sets the entry hidden and disabled
 * for every selection.
 */
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.ProgressMonitoring;
using Melmedex.ProjectSchematic;
using Melmedex.ProjectSchematic.View;
using Melmedex.TurboSystem.TSBase.Commands;
using Melmedex.UI;
using Melmedex.UI.Attributes;
using Melmedex.UI.Interfaces;
using static Melmedex.Core.Locale.Message;

namespace Melmedex.TurboSystem.Gui.Gui
{
    /// <summary>
    /// Gui item for writing operating points to ParameterManagerComponent.
    /// </summary>
    [GuiOperation("Write Operating Points (Beta)", AllowNestedOperations = true)]
    [ContextMenuEntry(Priority = 52.5f, IsDefault = false)]
    [Melmedex.UI.Attributes.Visibility(Melmedex.UI.Attributes.AttributeOptions.Persistence | Melmedex.UI.Attributes.AttributeOptions.ProjectIsNotRO | Melmedex.UI.Attributes.AttributeOptions.ProjectIsSaved)]
    [ApplicableView("ProjectSchematic")]
    public class WriteOperatingPointsToParameterManager : IGuiOperation, IGuiOperationContainer
    {
        /// <summary>
        /// Performs operation on execution.
        /// </summary>
        public void Invoke(GuiOperationContext context)
        {
            // A view that is not the schematic returns at once, since the status message needs its
            // Workspace and Images.
            ProjectSchematicView view = context.View as ProjectSchematicView;
            if (view == null)
            {
                return;
            }

            // A component that IsSharingSlave is ignored.
            if (context.View.GetSingleUISelection<ProjectSchematic.IComponentSelection>().IsSharingSlave())
            {
                return;
            }
            // The selected container goes straight to the command, and its type is not checked
            // here.
            DataContainerReference turboSetupRef = context.View.GetSingleUISelection<DataContainerReference>();
            if (turboSetupRef == null)
            {
                return;
            }
            
            // The ToString() status key matches the ClearStatus call in finally, so the message is
            // cleared whether or not the command throws.
            view.Workspace.SetStatus(ToString(), Format("Updating Operating Points..."), view.Images["busy"]);
            
            try
            {
                // The user can neither interrupt nor abort the update.
                IProgressMonitor progressMonitor = new Melmedex.UI.ProgressMonitor
                {
                    CanInterrupt = false,
                    CanAbort = false,
                    PropagateTaskStatus = true
                };
                WriteOperatingPointsToParameterManagerCommand.InvokeAndWait(context.CommandContext, progressMonitor, turboSetupRef);
            }
            finally
            {
                view.Workspace.ClearStatus(ToString());
            }
        }

        /// <summary>
        /// Gui information to show in context menu.
        /// </summary>
        public void GuiItemCallBack(GuiInformationContext context)
        {
            // Both flags are set to false unconditionally, so the entry stays hidden and disabled
            // for any selection, platform or component state.
            context.Visible = false;
            context.Enabled = false;
        }
    }

}
