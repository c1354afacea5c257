/*
 * Adds a context-menu entry that starts the diagnostics tool for a selected solution container.
 * The menu calls GuiItemCallBack to decide visibility: it resolves the solution container, its Rc
 * object and working directory, then the instances file under Outputs, and finally the solution
 * object, which must report no running diagnostics instance. Invoke repeats only the container
 * lookup before dispatching the start command.
 */
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.FileManagement;
using Melmedex.Core.Locale;
using Melmedex.UI;
using Melmedex.UI.Attributes;
using Melmedex.UI.Interfaces;
using Melmedex.Utilities;
using Melmedex.Addins.Infrastructure.StaticHelpers;
using Melmedex.UI.Toolkit;

using System.IO;

namespace Melmedex.Polyflow
{
    /// <summary>
    /// Launches the diagnostics tool for a selected solution container; nestable within other
    /// operations.
    /// </summary>
    [GuiOperation("Polydiag", ImageName = "Polyflow", AllowNestedOperations = true, IsNestableOperation = true)]
    [ContextMenuEntry(Priority = 4.1f, IsDefault = false)]
    [Visibility(AttributeOptions.KeystrokesDisabled | AttributeOptions.PlayBackDisabled)]
    public class OpenInPolydiagGui : IGuiOperation, IGuiOperationContainer
    {
        #region IGuiOperation Members
        /// <summary>
        /// Neither the instances file nor the running state is checked again here; Invoke relies on
        /// the visibility callback having hidden the entry otherwise.
        /// </summary>
        public void Invoke(GuiOperationContext context)
        {
            DataContainerReference myDataContainerRef = UIHelpers.GetSelectedContainerByEntityType(context.View, context.Project, "Melmedex.Polyflow.Addin:PolyflowSolution");
            if (null == myDataContainerRef) return;

            // Started asynchronously, so the menu does not wait for the tool.
            StartDiagnosticsTool.InvokeAsync(context.CommandContext, myDataContainerRef);
        }

        public void GuiItemCallBack(GuiInformationContext guiInformation)
        {
            // Starts hidden so that each early return below leaves the entry hidden.
            guiInformation.Visible = false;
            DataContainerReference myDataContainerRef = UIHelpers.GetSelectedContainerByEntityType(guiInformation.View, guiInformation.QueryContext.Project, "Melmedex.Polyflow.Addin:PolyflowSolution");
            if (null == myDataContainerRef) return;
            PolyflowRc myRcObject = (PolyflowRc)Utilities.GetPolyflowRcObject(myDataContainerRef, guiInformation.QueryContext);
            if (null == myRcObject) return;

            string workingDirectory = myRcObject.GetWorkingDirectory(guiInformation.QueryContext);
            // A null directory would make Path.Combine throw and an empty one would give a
            // relative path, so both are rejected first.
            if (string.IsNullOrEmpty(workingDirectory)) return;
            // Requires <working directory>/Outputs/instances.clp; without it the entry stays
            // hidden.
            string resfilename = Path.Combine(Path.Combine(workingDirectory, "Outputs"), "instances.clp");
            bool fileexist = File.Exists(resfilename);
            if (!fileexist) return;

            // This lookup uses the current query context, while the Rc lookup above uses the
            // callback's own query context.
            PolyflowSolution myResObject = (PolyflowSolution)Utilities.GetPolyflowResObject(myDataContainerRef, CurrentContext.AsQueryContext);
            if (null == myResObject) return;

            // Hidden while a diagnostics instance is already running, so only one instance runs
            // per solution.
            if (myResObject.isPolydiagRunning()) return;

            guiInformation.Visible = true;
        }
        #endregion 
    }
}
