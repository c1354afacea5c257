/*
 * Adds a "BladeGen" entry under Create New in the project schematic context menu, which creates a
 * new blade design from the selected container by running CreateBladeDesignFromVistaToolsCommand
 * and waiting for it. GuiItemCallBack makes the entry visible only on Win32 or Win64 for the same
 * five Vista container types as the Geometry entry, and enables it only while the selected
 * component is Unattempted. Invoke checks the view, the IsSharingSlave flag and the container
 * selection before doing anything. It wraps the command in a busy status that a finally block
 * clears.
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

using GuiOperationContext = Melmedex.UI.GuiOperationContext;
using GuiInformationContext = Melmedex.UI.GuiInformationContext;

#endregion

namespace Melmedex.TurboSystem.Gui.Gui
{
    [GuiOperation("BladeGen", ImageName = "BladeGen", AllowNestedOperations = true)]
    [ContextMenuEntry(MenuLocationString = "Create New", Priority = 2.3F)]
    [Visibility(AttributeOptions.Gui | AttributeOptions.NewProject | AttributeOptions.OpenProject)]
    [ApplicableView("ProjectSchematic")]
    public class RTDtoNewBladeGen : Melmedex.UI.Interfaces.IGuiOperation, Melmedex.UI.Interfaces.IGuiOperationContainer
    {
        public void Invoke(GuiOperationContext context)
        {
            // Any other view type makes the cast yield null, and the method returns without
            // action, since the status calls need the schematic view's Workspace and Images.
            ProjectSchematicView view = context.View as ProjectSchematicView;

            if (view == null)
            {
                return;
            }

            if (context.View.GetSingleUISelection<ProjectSchematic.IComponentSelection>().IsSharingSlave())
            {
                return;
            }

            DataContainerReference reference = context.View.GetSingleUISelection<DataContainerReference>();
            if (reference == null)
            {
                return;
            }

            // The finally block clears the status under the same ToString() key, even when the
            // command throws.
            view.Workspace.SetStatus(ToString(), Message.Format("Creating new Blade Design..."), view.Images["busy"]);
            try
            {
                CreateBladeDesignFromVistaToolsCommand.InvokeAndWait(context.CommandContext,
                                                                     reference);
            }
            finally
            {
                view.Workspace.ClearStatus(ToString());
            }
        }

        public void GuiItemCallBack(GuiInformationContext context)
        {
            // Hidden and disabled is the default for every path that returns early.
            context.Visible = false;
            context.Enabled = false;

            DataContainerReference reference = context.View.GetSingleUISelection<DataContainerReference>();
            bool isWindows = (ApplicationConfiguration.DefaultConfiguration.Platform == "Win32") ||
                             (ApplicationConfiguration.DefaultConfiguration.Platform == "Win64");
            // A missing container selection, or a platform string other than Win32 or Win64, ends
            // here with the entry hidden.
            if (reference == null || !isWindows)
            {
                return;
            }

            DataReference refToolbox = context.View.GetSingleUISelection<DataReference>();

            string type = context.QueryContext.Project.GetContainerType(reference);
            // For one of the five types the entry is shown. The state of the selected
            // DataReference then decides enablement, so a component past Unattempted shows the
            // entry disabled; any other type, such as TS Setup, leaves it hidden.
            if (type == "Melmedex.TurboSystem.TSBase.TSBaseAddin:TS VistaRTD" || type == "Melmedex.TurboSystem.TSBase.TSBaseAddin:TS VistaCCD" || type == "Melmedex.TurboSystem.TSBase.TSBaseAddin:TS VistaCPD" || type == "Melmedex.TurboSystem.TSBase.TSBaseAddin:TS VistaAFDDesign" || type == "Melmedex.TurboSystem.TSBase.TSBaseAddin:TS VistaAFDAnalysis")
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
