/*
 * Holds the logic shared by the two TF Throughflow entries: subclasses carry the menu attributes
 * and choose the useBladegen flag, and this base decides visibility and runs the command.
 * GuiItemCallBack shows the entry only on Win32 or Win64 for TS VistaCCD containers, and enables
 * it only while the selected component is Unattempted. Invoke checks the view and selection first.
 * It then calls CreateTFFromVistaToolsCommand synchronously with a non-interruptible progress
 * monitor, the container and the flag, inside a busy status cleared in a finally block.
 */
#region using

using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.Locale;
using Melmedex.Core.ProgressMonitoring;
using Melmedex.ProjectSchematic;
using Melmedex.ProjectSchematic.Queries;
using Melmedex.ProjectSchematic.View;
using Melmedex.TurboSystem.TSBase.Commands;
using Melmedex.UI;
using Melmedex.UI.Interfaces;
using Melmedex.UI.Views;
using Melmedex.Utilities;

#endregion

namespace Melmedex.TurboSystem.Gui.Gui
{

    public abstract class VistaToolsToNewTFBase : Melmedex.UI.Interfaces.IGuiOperation, Melmedex.UI.Interfaces.IGuiOperationContainer
    {
        /// <summary>
        /// Each subclass returns a constant: false for VistaToolsToNewTF, true for
        /// VistaToolsToNewTFBG.
        /// </summary>
        internal abstract bool useBladegen { get; }
        public void Invoke(GuiOperationContext context)
        {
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

            // The same ToString() value keys SetStatus and ClearStatus, so the finally block
            // removes this message even if the command throws.
            view.Workspace.SetStatus(ToString(), Message.Format("Creating new Throughflow system..."), view.Images["busy"]);
            try
            {
                // Interrupt and abort are turned off on the monitor handed to the command.
                IProgressMonitor progress = new Melmedex.UI.ProgressMonitor();
                progress.CanInterrupt = false;
                progress.CanAbort = false;
                progress.PropagateTaskStatus = true;
                CreateTFFromVistaToolsCommand.InvokeAndWait(context.CommandContext,
                                                            progress,
                                                            reference, useBladegen);

            }
            finally
            {
                view.Workspace.ClearStatus(ToString());
            }
        }

        public void GuiItemCallBack(GuiInformationContext context)
        {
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
            // Only TS VistaCCD qualifies here; TS VistaCPD and TS VistaRTD are covered by
            // VistaToolsToNewThroughflowBase instead.
            if (type == "Melmedex.TurboSystem.TSBase.TSBaseAddin:TS VistaCCD")
            {
                State componentState = GetComponentStateQuery.InvokeAndWait(context.QueryContext,
                                                                                              refToolbox).State;
                context.Visible = true;
                if (componentState == State.Unattempted)
                {
                    context.Enabled = true;
                }
            }
        }
    }
}
