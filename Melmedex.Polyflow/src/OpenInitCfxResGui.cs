/*
 * Adds a context-menu entry on a Polyflow solution container that opens CFD-Post on the initial
 * state. GuiItemCallBack shows it only when the solution's PolyflowRc object gives a non-empty
 * working directory that contains Outputs/ini.cfx.res. Invoke then starts StartCFDPost
 * asynchronously without repeating those checks.
 */
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.FileManagement;
using Melmedex.UI;
using Melmedex.UI.Attributes;
using Melmedex.UI.Interfaces;
using Melmedex.Utilities;
using Melmedex.Addins.Infrastructure.StaticHelpers;
using Melmedex.UI.Toolkit;

using System.IO;
using Melmedex.Core.Locale;

namespace Melmedex.Polyflow
{
    [GuiOperation("See initial state in CFD-Post", ImageName = "CFXPost", AllowNestedOperations = true, IsNestableOperation = true)]
    [ContextMenuEntry(Priority = 2.1f, IsDefault = false)]
    [Visibility(AttributeOptions.KeystrokesDisabled | AttributeOptions.PlayBackDisabled)]
    public class OpenInitCfxResGui : IGuiOperation, IGuiOperationContainer
    {
        #region IGuiOperation Members
        public void Invoke(GuiOperationContext context)
        {
            DataContainerReference myDataContainerRef = UIHelpers.GetSelectedContainerByEntityType(context.View, context.Project, "Melmedex.Polyflow.Addin:PolyflowSolution");
            if (null == myDataContainerRef) return;

            StartCFDPost.InvokeAsync(context.CommandContext, myDataContainerRef);
        }

        public void GuiItemCallBack(GuiInformationContext guiInformation)
        {
            guiInformation.Visible = false;
            DataContainerReference myDataContainerRef = UIHelpers.GetSelectedContainerByEntityType(guiInformation.View, guiInformation.QueryContext.Project, "Melmedex.Polyflow.Addin:PolyflowSolution");
            if (null == myDataContainerRef) return;
            PolyflowRc myRcObject = (PolyflowRc)Utilities.GetPolyflowRcObject(myDataContainerRef, guiInformation.QueryContext);
            if (null == myRcObject) return;

            string workingDirectory = myRcObject.GetWorkingDirectory(guiInformation.QueryContext);
            // A null directory would make Path.Combine throw, and an empty one would resolve
            // Outputs against the current directory, so both are rejected here.
            if (string.IsNullOrEmpty(workingDirectory)) return;

            // Nested Combine inserts the platform separator: a working directory run1 yields
            // run1/Outputs/ini.cfx.res on Unix or run1\Outputs\ini.cfx.res on Windows.
            string resfilename = Path.Combine(Path.Combine(workingDirectory, "Outputs"), "ini.cfx.res");
            bool fileexist = File.Exists(resfilename);
            if (!fileexist) return;

            guiInformation.Visible = true;
        }
        #endregion
    }
}
