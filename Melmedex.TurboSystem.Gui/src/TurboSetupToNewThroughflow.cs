/*
 * Adds a "Throughflow" entry under Create New in the project schematic context menu for TS Setup
 * containers, creating a throughflow system through CreateThroughflowFromTurboSetupCommand.
 * GuiItemCallBack shows the entry only on Win32 or Win64 when the selected container type is
 * exactly TS Setup. It enables the entry only while the selected component is Unattempted. Invoke
 * rechecks the view and selection, then runs the command synchronously inside a busy status that a
 * finally block clears.
 */
#region using

using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.Locale;
using Melmedex.ProjectSchematic.Queries;
using Melmedex.ProjectSchematic.View;
using Melmedex.TurboSystem.TSBase.Commands;
using Melmedex.UI;
using Melmedex.UI.Attributes;
using Melmedex.UI.Interfaces;
using Melmedex.UI.Views;
using Melmedex.Utilities;

using GuiOperationContext = Melmedex.UI.GuiOperationContext;
using GuiInformationContext = Melmedex.UI.GuiInformationContext;
#endregion

namespace Melmedex.TurboSystem.Gui.Gui
{
    [GuiOperation("Throughflow", ImageName = "vistatf", AllowNestedOperations = true)]
    [ContextMenuEntry(MenuLocationString = "Create New", Priority = 2.5F)]
    [Visibility(AttributeOptions.Gui | AttributeOptions.NewProject | AttributeOptions.OpenProject)]
    [ApplicableView("ProjectSchematic")]
    public class TurboSetupToNewThroughflow : Melmedex.UI.Interfaces.IGuiOperation, Melmedex.UI.Interfaces.IGuiOperationContainer
    {
        public void Invoke(GuiOperationContext context)
        {
            ProjectSchematicView view = context.View as ProjectSchematicView;

            if (view == null)
            {
                return;
            }

            // A component whose IsSharingSlave check is true is left untouched.
            if (context.View.GetSingleUISelection<ProjectSchematic.IComponentSelection>().IsSharingSlave())
            {
                return;
            }

            DataContainerReference reference = context.View.GetSingleUISelection<DataContainerReference>();
            if (reference == null)
            {
                return;
            }

            // SetStatus and ClearStatus share ToString() as the key, so the finally block removes
            // exactly this message even if the command throws.
            view.Workspace.SetStatus(ToString(), Message.Format("Creating new Throughflow system..."), view.Images["busy"]);
            try
            {
                CreateThroughflowFromTurboSetupCommand.InvokeAndWait(context.CommandContext,
                                                                     reference);
            }
            finally
            {
                view.Workspace.ClearStatus(ToString());
            }
        }

        public void GuiItemCallBack(GuiInformationContext context)
        {
            // These defaults cover every early return: no container selection, a non-Windows
            // platform, or a type other than TS Setup.
            context.Visible = false;
            context.Enabled = false;

            DataContainerReference reference = context.View.GetSingleUISelection<DataContainerReference>();
            bool isWindows = (ApplicationConfiguration.DefaultConfiguration.Platform == "Win32") ||
                             (ApplicationConfiguration.DefaultConfiguration.Platform == "Win64");
            if (reference == null || !isWindows)
            {
                return;
            }

            DataReference refToolbox = context.View.GetSingleUISelection<DataReference>();

            string type = context.QueryContext.Project.GetContainerType(reference);
            // VistaToolsToNewThroughflow uses the same label and priority, but that entry requires
            // TS VistaCPD or TS VistaRTD. A container has one type string, so the two never show
            // for the same container.
            if (type == "Melmedex.TurboSystem.TSBase.TSBaseAddin:TS Setup")
            {
                ProjectSchematic.State componentState = GetComponentStateQuery.InvokeAndWait(context.QueryContext,
                                                                                              refToolbox).State;
                context.Visible = true;
                if (componentState == ProjectSchematic.State.Unattempted)
                {
                    context.Enabled = true;
                }
            }
        }
    }
}
