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
using System.Collections.Generic;

namespace Melmedex.TurboSystem.Gui.Gui
{
    /// <summary>
    /// Class for the Gui object - Viewing Performance Map Results (Beta)
    /// </summary>
    [GuiOperation("Read Results (Beta)", AllowNestedOperations = true)]
    [ContextMenuEntry(Priority = 52.7f, IsDefault = false)]
    [Visibility(AttributeOptions.IsContextMenuSelected | AttributeOptions.IsHiddenFromGUI | AttributeOptions.IsMenuSelected), ApplicableView("ProjectSchematic")]
    public class ReadPerformanceMapResults : IGuiOperation, IGuiOperationContainer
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

            // The finally block clears this status, even if either command throws.
            schematicView.Workspace.SetStatus(ToString(), Message.Format("Displaying Results..."), schematicView.Images["busy"]);
            try
            {
                // No progress monitor as this command should be way shorter than a progress monitor popup.
                IProgressMonitor parentMonitor = new UI.ProgressMonitor();
                parentMonitor.CanInterrupt = false;
                parentMonitor.CanAbort = false;
                parentMonitor.PropagateTaskStatus = true;
                // The results files are read first and then passed, in that order, to the display
                // command on the same monitor.
                List<DataReference> resultsFiles = ReadPerformanceMapResultsCommand.InvokeAndWait(context.CommandContext, parentMonitor, container);
                DisplayTurboSetupResultsCommand.InvokeAndWait(context.CommandContext, parentMonitor, container, resultsFiles);
            }
            finally
            {
                schematicView.Workspace.ClearStatus(ToString());
            }
        }

        /// <summary>
        /// Declares whether the viewing of Performance Map Results is to be made available.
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
