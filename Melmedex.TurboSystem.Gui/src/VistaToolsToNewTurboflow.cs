/*
 * Adds two "Create New" context-menu commands on the project schematic that build a Turbomachinery
 * Fluid Flow system from a selected VistaCCD container, one labelled BladeEditor and one labelled
 * BladeGen. Both derive from an abstract base that holds all the behaviour. Each subclass supplies
 * only the useBladegen value, which the base passes to CreateTurboflowFromVistaToolsCommand.
 * GuiItemCallBack gates visibility and enablement on the selection, the platform and the component
 * state, and Invoke runs the command behind a busy status.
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
    /// Gui item for turbo workflow from VistaCCD.
    /// </summary>
    [GuiOperation("Turbomachinery Fluid Flow (BladeEditor)", ImageName = "fluid", AllowNestedOperations = true)]
    [ContextMenuEntry(MenuLocationString = "Create New", Priority = 2.81f)]
    [Melmedex.UI.Attributes.Visibility(Melmedex.UI.Attributes.AttributeOptions.Persistence | Melmedex.UI.Attributes.AttributeOptions.ProjectIsNotRO | Melmedex.UI.Attributes.AttributeOptions.ProjectIsSaved)]
    [ApplicableView("ProjectSchematic")]
    public class VistaToolsToNewTurboflow : VistaToolsToNewTurboflowBase
    {
        /// <summary>
        /// false selects the BladeEditor variant, and Invoke passes the value to the command
        /// unchanged.
        /// </summary>
        internal override bool useBladegen
        {
            get { return false; }
        }
    }

    /// <summary>
    /// Gui item for turbo workflow from VistaCCD.
    /// </summary>
    [GuiOperation("Turbomachinery Fluid Flow (BladeGen)", ImageName = "fluid", AllowNestedOperations = true)]
    [ContextMenuEntry(MenuLocationString = "Create New", Priority = 2.8f)]
    [Melmedex.UI.Attributes.Visibility(Melmedex.UI.Attributes.AttributeOptions.Persistence | Melmedex.UI.Attributes.AttributeOptions.ProjectIsNotRO | Melmedex.UI.Attributes.AttributeOptions.ProjectIsSaved)]
    [ApplicableView("ProjectSchematic")]
    public class VistaToolsToNewTurboflowBG : VistaToolsToNewTurboflowBase
    {
        /// <summary>
        /// true selects the BladeGen variant. Apart from this value and its menu attributes, the
        /// class is the same as VistaToolsToNewTurboflow.
        /// </summary>
        internal override bool useBladegen
        {
            get { return true; }
        }
    }

    /// <summary>
    /// Base class for Gui item for turbo workflow from VistaCCD.
    /// </summary>
    public abstract class VistaToolsToNewTurboflowBase : IGuiOperation, IGuiOperationContainer
    {
        /// <summary>
        /// Read in Invoke and handed to the creation command as its last argument. A new variant
        /// needs only a subclass that overrides this and carries its own attributes.
        /// </summary>
        internal abstract bool useBladegen { get; }

        /// <summary>
        /// Performs operation on execution.
        /// </summary>
        public void Invoke(GuiOperationContext context)
        {
            // Views other than ProjectSchematicView lack the Workspace used for the status, so the
            // call returns with no effect.
            ProjectSchematicView view = context.View as ProjectSchematicView;
            if (view == null)
            {
                return;
            }

            // A component that IsSharingSlave is skipped without any message.
            if (context.View.GetSingleUISelection<IComponentSelection>().IsSharingSlave())
            {
                return;
            }
            DataContainerReference vistaToolsRef = context.View.GetSingleUISelection<DataContainerReference>();
            if (vistaToolsRef == null)
            {
                return;
            }
            // SetStatus and ClearStatus share the ToString() key, so the finally block removes
            // this busy message even if the command throws.
            view.Workspace.SetStatus(ToString(), Format("Creating new Turbomachinery Fluid Flow system..."), view.Images["busy"]);
            try
            {
                // Interrupt and abort are disabled, so creation either runs to completion or
                // fails, and the user cannot stop it.
                IProgressMonitor progressMonitor = new Melmedex.UI.ProgressMonitor
                {
                    CanInterrupt = false,
                    CanAbort = false,
                    PropagateTaskStatus = true
                };
                CreateTurboflowFromVistaToolsCommand.InvokeAndWait(context.CommandContext, progressMonitor, vistaToolsRef, useBladegen);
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
            // Defaulting to hidden and disabled turns every early return into a hidden entry.
            context.Visible = false;
            context.Enabled = false;
            DataContainerReference vistaToolsRef = context.View.GetSingleUISelection<DataContainerReference>();
            // Only the exact strings "Win32" and "Win64" pass this check, and on any other
            // platform the entry stays hidden.
            bool windowsPlatform = ApplicationConfiguration.DefaultConfiguration.Platform == "Win32" || ApplicationConfiguration.DefaultConfiguration.Platform == "Win64";
            if (vistaToolsRef == null || !windowsPlatform)
            {
                return;
            }
            DataReference selection = context.View.GetSingleUISelection<DataReference>();
            // A container of type TS VistaCCD makes the entry visible. It is enabled only when the
            // query reports Up2Date, so a component that needs an update shows the entry greyed
            // out.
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
