/*
 * Adds a "Create New" context-menu command on the project schematic that builds a Turbo Setup
 * system from a selected VistaCCD container. GuiItemCallBack decides, for each selection, whether
 * the entry is shown and whether it is enabled. Invoke runs CreateTurboSetupFromVistaToolsCommand
 * on the selected container while a busy status is displayed in the workspace. The two methods
 * read the same single container selection but share no state.
 */
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.ProgressMonitoring;
using Melmedex.ProjectSchematic;
using Melmedex.ProjectSchematic.Queries;
using Melmedex.ProjectSchematic.View;
using Melmedex.TurboSystem.TSBase.Commands;
using Melmedex.UI;
using Melmedex.UI.Attributes;
using Melmedex.UI.Interfaces;
using Melmedex.Utilities;
using static Melmedex.Core.Locale.Message;

namespace Melmedex.TurboSystem.Gui.Gui
{
    /// <summary>
    /// Gui item for turbo setup from VistaCCD.
    /// </summary>
    [GuiOperation("Turbo Setup", ImageName = "CFXTGClassic", AllowNestedOperations = true)]
    [ContextMenuEntry(MenuLocationString = "Create New", Priority = 2.6f)]
    [Melmedex.UI.Attributes.Visibility(Melmedex.UI.Attributes.AttributeOptions.Persistence | Melmedex.UI.Attributes.AttributeOptions.ProjectIsNotRO | Melmedex.UI.Attributes.AttributeOptions.ProjectIsSaved)]
    [ApplicableView("ProjectSchematic")]
    public class VistaToolsToNewTurboSetup : IGuiOperation, IGuiOperationContainer
    {
        /// <summary>
        /// Performs operation on execution.
        /// </summary>
        public void Invoke(GuiOperationContext context)
        {
            // Only a project schematic view provides the Workspace and Images used for the status
            // message, so any other view returns without doing anything.
            ProjectSchematicView view = context.View as ProjectSchematicView;
            if (view == null)
            {
                return;
            }

            // A selected component that IsSharingSlave is left alone, and no system is created
            // from it.
            if (context.View.GetSingleUISelection<IComponentSelection>().IsSharingSlave())
            {
                return;
            }
            DataContainerReference vistaToolsRef = context.View.GetSingleUISelection<DataContainerReference>();
            if (vistaToolsRef == null)
            {
                return;
            }
            // The status is keyed by ToString(), and the finally block clears it with the same
            // key, so the busy message is removed whether the command returns or throws.
            view.Workspace.SetStatus(ToString(), Format("Creating new Turbo Setup system..."), view.Images["busy"]);
            try
            {
                // Interrupt and abort are turned off, so the user cannot stop creation part-way,
                // and task status is passed on through the monitor.
                IProgressMonitor progressMonitor = new Melmedex.UI.ProgressMonitor
                {
                    CanInterrupt = false,
                    CanAbort = false,
                    PropagateTaskStatus = true
                };
                 CreateTurboSetupFromVistaToolsCommand.InvokeAndWait(context.CommandContext, progressMonitor, vistaToolsRef);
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
            // Starting hidden and disabled means every early return leaves the entry out of the
            // menu.
            context.Visible = false;
            context.Enabled = false;
            DataContainerReference vistaToolsRef = context.View.GetSingleUISelection<DataContainerReference>();
            // This is an exact string compare: only "Win32" or "Win64" count as Windows, and any
            // other platform value hides the entry.
            bool windowsPlatform = ApplicationConfiguration.DefaultConfiguration.Platform == "Win32" || ApplicationConfiguration.DefaultConfiguration.Platform == "Win64";
            if (vistaToolsRef == null || !windowsPlatform)
            {
                return;
            }
            DataReference selection = context.View.GetSingleUISelection<DataReference>();
            // The entry is shown only when the container type string is exactly the VistaCCD type.
            // It is enabled only when the selected component's state is Up2Date, so an out-of-date
            // component shows a greyed-out entry.
            if (context.QueryContext.Project.GetContainerType(vistaToolsRef) == "Melmedex.TurboSystem.TSBase.TSBaseAddin:TS VistaCCD")
            {
                GetComponentStateQuery.Result state = GetComponentStateQuery.InvokeAndWait(context.QueryContext, selection);

                context.Visible = true;
                if (state.State == State.Up2Date)
                {
                    context.Enabled = true;
                }
            }
        }
    }
}
