using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.Locale;
using Melmedex.Core.ProgressMonitoring;
using Melmedex.ProjectSchematic;
using Melmedex.ProjectSchematic.View;
using Melmedex.TurboSystem.TSBase.Commands;
using Melmedex.UI;
using Melmedex.UI.Attributes;
using Melmedex.UI.Interfaces;

namespace Melmedex.TurboSystem.Gui.Gui
{
    /// <summary>
    /// Class for the Gui object - Viewing Performance Map Results (Beta)
    /// </summary>
    [GuiOperation("Read Operating Points (Beta)", AllowNestedOperations = true)]
    [ContextMenuEntry(Priority = 52.6f, IsDefault = false)]
    [Visibility(AttributeOptions.IsContextMenuSelected | AttributeOptions.IsHiddenFromGUI | AttributeOptions.IsMenuSelected), ApplicableView("ProjectSchematic")]
    public class ReadOperatingPointsFromParameterManager : IGuiOperation, IGuiOperationContainer
    {
        /// <summary>
        /// Invoke Viewing Performance Map Results
        /// </summary>
        public void Invoke(GuiOperationContext context)
        {
            ProjectSchematicView schematicView = context.View as ProjectSchematicView;
            // The action does nothing outside the schematic view or when the selected component is
            // a sharing slave.
            if ((schematicView == null) || context.View.GetSingleUISelection<IComponentSelection>().IsSharingSlave())
            {
                return;
            }

            DataContainerReference container = context.View.GetSingleUISelection<DataContainerReference>();
            if (container == null)
                return;

            // The status is keyed by this object's ToString, and the finally block below clears
            // that same key, even if the command throws.
            schematicView.Workspace.SetStatus(ToString(), Message.Format("Updating Operating Points..."), schematicView.Images["busy"]);
            try
            {
                // No progress monitor as this command should be way shorter than a progress monitor popup.
                IProgressMonitor parentMonitor = new UI.ProgressMonitor();
                // The operation cannot be interrupted or aborted partway through, and task status
                // is passed on to the parent.
                parentMonitor.CanInterrupt = false;
                parentMonitor.CanAbort = false;
                parentMonitor.PropagateTaskStatus = true;
                ReadOperatingPointsFromParameterManagerCommand.InvokeAndWait(context.CommandContext, parentMonitor, container);
            }
            finally
            {
                schematicView.Workspace.ClearStatus(ToString());
            }
        }

        /// <summary>
        /// Declares whether the reading of parameters to Turbo Mesh is to be made available.
        /// </summary>
        public void GuiItemCallBack(GuiInformationContext context)
        {
            // This is always hidden and disabled, so it can only be reached by calling it
            // directly.
            context.Visible = false;
            context.Enabled = false;
        }
    }
}
