/*
 * Adds a "Geometry" entry under Create New in the project schematic context menu, which builds a
 * new geometry from the selected container. GuiItemCallBack decides the entry's state. It shows
 * the entry only on Win32 or Win64 for containers of five listed Vista types, and enables it only
 * while the selected component is Unattempted. Invoke repeats the selection checks and shows a
 * busy status. It then runs CreateGeometryFromVistaToolsCommand, waits for it, and clears the
 * status.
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
using Melmedex.UI.Views;
using Melmedex.Utilities;

using Message = Melmedex.Core.Locale.Message;
using GuiInformationContext = Melmedex.UI.GuiInformationContext;
using GuiOperationContext = Melmedex.UI.GuiOperationContext;

#endregion

namespace Melmedex.TurboSystem.Gui.Gui
{
    [GuiOperation("Geometry", ImageName = "generic", AllowNestedOperations = true)]
    [ContextMenuEntry(MenuLocationString = "Create New", Priority = 2.4F)]
    [Visibility(AttributeOptions.Gui | AttributeOptions.NewProject | AttributeOptions.OpenProject)]
    [ApplicableView("ProjectSchematic")]
    public class BladeEditor : Melmedex.UI.Interfaces.IGuiOperation, Melmedex.UI.Interfaces.IGuiOperationContainer
    {
        public void Invoke(GuiOperationContext context)
        {
            ProjectSchematicView view = context.View as ProjectSchematicView;

            if (view == null)
            {
                return;
            }

            // Does nothing when the selected component's IsSharingSlave check is true.
            if (context.View.GetSingleUISelection<ProjectSchematic.IComponentSelection>().IsSharingSlave())
            {
                return;
            }

            DataContainerReference reference = context.View.GetSingleUISelection<DataContainerReference>();
            if (reference == null)
            {
                return;
            }

            // ToString() is the status key, and ClearStatus in the finally block uses the same
            // key, so the busy message goes away even if the command throws.
            view.Workspace.SetStatus(ToString(), Message.Format("Creating new Geometry..."), view.Images["busy"]);
            try
            {
                CreateGeometryFromVistaToolsCommand.InvokeAndWait(context.CommandContext,
                                                                  reference);
            }
            finally
            {
                view.Workspace.ClearStatus(ToString());
            }
        }

        public void GuiItemCallBack(GuiInformationContext context)
        {
            // Both flags start false, so every early return leaves the entry hidden and disabled.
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
            // Any other container type keeps the entry hidden. For a listed type, say TS VistaRTD,
            // the entry is shown, and it is enabled only if the component state is Unattempted; in
            // any other state it is shown but disabled.
            if (type == "Melmedex.TurboSystem.TSBase.TSBaseAddin:TS VistaCCD" || type == "Melmedex.TurboSystem.TSBase.TSBaseAddin:TS VistaCPD" || type == "Melmedex.TurboSystem.TSBase.TSBaseAddin:TS VistaRTD" || type == "Melmedex.TurboSystem.TSBase.TSBaseAddin:TS VistaAFDDesign" || type == "Melmedex.TurboSystem.TSBase.TSBaseAddin:TS VistaAFDAnalysis")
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
