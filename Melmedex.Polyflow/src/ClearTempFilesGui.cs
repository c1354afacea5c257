/*
 * Adds a context-menu operation that hands a selected solution container to the
 * ClearTemporaryFiles command. The entry stays hidden unless several conditions hold: the
 * container resolves to both a config object and a solution object, the solution is not running,
 * and a "temporary/polyflow" folder exists under the configured working directory. Invoke only
 * rechecks that a container is selected.
 */
using System;
using System.IO;


using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.Commands;

using Melmedex.Addins.Infrastructure.StaticHelpers;
using Melmedex.UI;
using Melmedex.UI.Attributes;
using Melmedex.UI.Interfaces;


namespace Melmedex.Polyflow
{
    [GuiOperation("Clear temporary files", ImageName = "Polyflow")]
    [ContextMenuEntry(Priority = 0, IsDefault = false)]
    [Visibility(AttributeOptions.Undo | AttributeOptions.ReadOnly | AttributeOptions.Delete)]
    public class ClearTempFilesGui : IGuiOperation, IGuiOperationContainer
    {
        public void Invoke(GuiOperationContext context)
        {
            DataContainerReference SolutionContainer = UIHelpers.GetSelectedContainerByEntityType(context.View, context.Project, "Melmedex.Polyflow.Addin:PolyflowSolution");

            if (SolutionContainer == null)
                return;

            // None of the visibility checks from GuiItemCallBack are repeated here, so the
            // container lookup is the only guard before the command runs.
            ClearTemporaryFiles.InvokeAndWait(context.CommandContext, SolutionContainer);
        }

        public void GuiItemCallBack(GuiInformationContext guiInformation)
        {
            // Visible starts false so that every early return below leaves the entry hidden; only
            // the final directory check turns it on.
            guiInformation.Visible = false;
            DataContainerReference solutionContainer = UIHelpers.GetSelectedContainerByEntityType(guiInformation.View, guiInformation.QueryContext.Project, "Melmedex.Polyflow.Addin:PolyflowSolution");

            if (solutionContainer == null)
                return;

            // Get config object
            PolyflowRc polyflowRc = (PolyflowRc)Utilities.GetPolyflowRcObject(solutionContainer, CurrentContext.AsQueryContext);

            if (polyflowRc == null)
                return;

            // Get solution object
            PolyflowSolution polyflowSolution = (PolyflowSolution)Utilities.GetPolyflowResObject(solutionContainer, CurrentContext.AsQueryContext);

            if (polyflowSolution == null)
                return;

            // if we are calculating, no modif
            if (polyflowSolution.isRunning())
                return ;

            // Get working directory
            string workingDirectory = polyflowRc.GetWorkingDirectory(CurrentContext.AsQueryContext);

            if (String.IsNullOrEmpty(workingDirectory))
                return ;

            // Example: working directory C:\work gives C:\work\temporary and then
            // C:\work\temporary\polyflow; the entry shows only if that innermost folder exists.
            string tmpDir = Path.Combine(workingDirectory, "temporary");

            if (Directory.Exists(tmpDir))
            {
                string polyflowRcDir = Path.Combine(tmpDir, "polyflow");
                if (Directory.Exists(polyflowRcDir))
                    guiInformation.Visible = true;

            }
        }

    }
}
