/*
 * Adds a "Turbomachinery Fluid Flow" entry under Create New for TS Setup containers in the project
 * schematic. GuiItemCallBack shows the entry only on Win32 or Win64 for that exact container type,
 * and enables it only while the selected component is Unattempted. Invoke runs two commands in
 * order with one progress monitor, both on the same container reference.
 * WriteOperatingPointsToParameterManagerCommand runs first, then
 * CreatePerformanceMapFromTurboSetupCommand, under a busy status cleared in a finally block.
 */
#region using

using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.Locale;
using Melmedex.Core.ProgressMonitoring;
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
    [GuiOperation("Turbomachinery Fluid Flow", ImageName = "fluid", AllowNestedOperations = true)]
    [ContextMenuEntry(MenuLocationString = "Create New", Priority = 2.6F)]
    [Visibility(AttributeOptions.Gui | AttributeOptions.NewProject | AttributeOptions.OpenProject)]
    [ApplicableView("ProjectSchematic")]
    public class TurboSetupToNewTurboflow : Melmedex.UI.Interfaces.IGuiOperation, Melmedex.UI.Interfaces.IGuiOperationContainer
    {
        public void Invoke(GuiOperationContext context)
        {
            ProjectSchematicView view = context.View as ProjectSchematicView;

            if (view == null)
            {
                return;
            }

            // Returns without action when the selected component's IsSharingSlave check is true.
            if (context.View.GetSingleUISelection<ProjectSchematic.IComponentSelection>().IsSharingSlave())
            {
                return;
            }

            DataContainerReference reference = context.View.GetSingleUISelection<DataContainerReference>();
            if (reference == null)
            {
                return;
            }

            // The finally block clears this status under the same ToString() key, whether or not
            // either command throws.
            view.Workspace.SetStatus(ToString(), Message.Format("Creating new Turbomachinery Fluid Flow system..."), view.Images["busy"]);
            try
            {
                // One monitor is shared by both commands; it is set so the run cannot be
                // interrupted or aborted and so task status propagates.
                IProgressMonitor progress = new Melmedex.UI.ProgressMonitor();
                progress.CanInterrupt = false;
                progress.CanAbort = false;
                progress.PropagateTaskStatus = true;
                // The performance map command starts only after this call has returned, and if
                // this first command throws, the second is skipped.
                WriteOperatingPointsToParameterManagerCommand.InvokeAndWait(context.CommandContext,
                                                                            progress,
                                                                            reference);

                CreatePerformanceMapFromTurboSetupCommand.InvokeAndWait(context.CommandContext,
                                                                        progress,
                                                                        reference);

            }
            finally
            {
                view.Workspace.ClearStatus(ToString());
            }
        }

        public void GuiItemCallBack(GuiInformationContext context)
        {
            // The entry stays hidden and disabled unless every check below passes.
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
            // Only TS Setup qualifies; a component past Unattempted shows the entry but leaves it
            // disabled.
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
