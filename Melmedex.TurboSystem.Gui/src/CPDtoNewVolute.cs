/*
 * Adds a "Volute" entry to the project schematic's "Create New" menu. It runs
 * CreateVoluteMeshFromVistaCPDCommand on a selected TS VistaCPD container. GuiItemCallBack shows
 * the entry only on Windows and for that container type, and enables it only when the component
 * state is Unknown. Invoke runs the command synchronously with its own progress monitor and shows
 * a busy status in the workspace while it runs.
 */
using Melmedex.UI.Interfaces;
using Melmedex.Core;
using Melmedex.Core.DataModel;
using Melmedex.UI;
using Melmedex.ProjectSchematic.Queries;
using Melmedex.UI.Attributes;
using Melmedex.TurboSystem.TSBase.Commands;
using Melmedex.ProjectSchematic;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.Commands;
using Melmedex.Core.Locale;
using Melmedex.Utilities;
using Melmedex.Core.ProgressMonitoring;

namespace Melmedex.TurboSystem.Gui.Gui
{
    /// <summary>
    /// A GUI operation to create a new volute mesh from a VISTA CPD component.
    /// </summary>
    [GuiOperation("Volute",ImageName = "volute",AllowNestedOperations=true)]
    [ContextMenuEntry(MenuLocationString = "Create New", Priority = 2.4f)]
    [Visibility(AttributeOptions.ContainerType | AttributeOptions.MultiSelection)]
    [ApplicableView("ProjectSchematic")]
    public class CPDtoNewVolute: IGuiOperation, IGuiOperationContainer
    {
        #region IGuiOperation Members

        /// <summary>
        /// Returns quietly unless the view is the project schematic, a single container is selected
        /// and the component does not report IsSharingSlave.
        /// </summary>
        public void Invoke(GuiOperationContext context)
        {
            var view = context.View as ProjectSchematic.View.ProjectSchematicView;
            if (view == null)
                return;

            if (context.View.GetSingleUISelection<IComponentSelection>().IsSharingSlave())
                return;

            var selectedContainer = context.View.GetSingleUISelection<DataContainerReference>();

            if (null == selectedContainer)
                return;

            // The status key is ToString(), and the finally block clears that same key even if the
            // command throws.
            view.Workspace.SetStatus(ToString(), Message.Format("Creating new Volute..."), view.Images["busy"]);
            try
            {
                // A fresh monitor is built for each call. With these settings the user can neither
                // interrupt nor abort the volute creation, and task status is passed on to the
                // monitor.
                IProgressMonitor progressMonitor = new Melmedex.UI.ProgressMonitor();
                progressMonitor.CanInterrupt = false;
                progressMonitor.CanAbort = false;
                progressMonitor.PropagateTaskStatus = true;
                CreateVoluteMeshFromVistaCPDCommand.InvokeAndWait(context.CommandContext, progressMonitor, selectedContainer);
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

            var selectedContainer = context.View.GetSingleUISelection<DataContainerReference>();
            // The platform test accepts only the exact strings "Win32" and "Win64". Any other
            // platform value hides the entry.
            var isOnWindows = ApplicationConfiguration.DefaultConfiguration.Platform == "Win32" || ApplicationConfiguration.DefaultConfiguration.Platform == "Win64";

            // With no single selected container, or when not on Windows, the entry stays hidden
            // and disabled from the defaults above.
            if (null == selectedContainer || !isOnWindows)
            {
                return;
            }

            var selection = context.View.GetSingleUISelection<DataReference>();

            // The container type must exactly equal the TS VistaCPD type.
            if (context.QueryContext.Project.GetContainerType(selectedContainer) ==
                "Melmedex.TurboSystem.TSBase.TSBaseAddin:TS VistaCPD")
            {
                ProjectSchematic.State state = GetComponentStateQuery.InvokeAndWait(context.QueryContext, selection).State;

                context.Visible = true;

                // The entry is shown for every VistaCPD component. For example, a component in any
                // state other than Unknown shows the entry greyed out.
                if (state == ProjectSchematic.State.Unknown)
                {
                    context.Enabled = true;
                }
            }
        }

        #endregion

    }
}
