/*
 * Continues a Polyflow calculation for the selected PolyflowSolution by asking the user for new
 * run settings. Invoke checks the working directory for mixing files first and restart files
 * second, so mixing files win when both exist. It shows MixingSetupBox or FEMSetupBox as a modal
 * dialog and, on OK, ends by throwing ApplicationBusyException with the entered values in its
 * message. GuiItemCallBack hides the entry and returns early when the selection, its run-control
 * object or its solution object is missing, or when either object reports it is running.
 */
using System;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.Preference;
using Melmedex.UI;
using Melmedex.UI.Attributes;
using Melmedex.UI.Interfaces;
using Melmedex.Core.Commands;
using Melmedex.Core;
using Melmedex.Addins.Infrastructure.StaticHelpers;


namespace Melmedex.Polyflow
{
    [GuiOperation("Continue Calculation", ImageName = "Polyflow", AllowNestedOperations = true)]
    [ContextMenuEntry(Priority = 0.1f)]
    [Visibility(AttributeOptions.ShowInGui | AttributeOptions.EnableInGui |  AttributeOptions.AllowStop)]
    public class ResumeSolution : IGuiOperation, IGuiOperationContainer
    {
        /// <summary>
        /// Invoke method for the gui command.
        /// Opens either MixingSetupBox or FEMSetupBox depending on
        /// the files found in the working directory.
        /// </summary>
        /// <param name="context">the gui information context </param> 
        public void Invoke(GuiOperationContext context)
        {
 
            var polyflowReference = UIHelpers.GetSelectedContainerByEntityType(context.View, context.Project, "Melmedex.Polyflow.Addin:PolyflowSolution");
            if (polyflowReference == null) return;

            PolyflowRc polyflowRcObject = (PolyflowRc)Utilities.GetPolyflowRcObject(polyflowReference, context.CommandContext);
            if (polyflowRcObject == null) return;

            // Get the working directory
            //
            string workingDirectory = polyflowRcObject.GetWorkingDirectory(context.CommandContext);

            // Both probes run before branching, and only their results decide which dialog opens;
            // when neither is true, Invoke does nothing.
            bool existMixingFiles = Utilities.existMixingFiles(workingDirectory, context.CommandContext);
            bool existRestartFiles = Utilities.existRestartFiles(workingDirectory, context.CommandContext);

            // Find the correct polyflow Setup Object
            // 
            //
            if (existMixingFiles)
            {
                // The cast throws InvalidCastException if findPolyflowSetup returns some other
                // type.
                PolyflowSetup polyflowObject = (PolyflowSetup)Utilities.findPolyflowSetup(polyflowReference, context.CommandContext);
                MixingSetupBox dialog = new MixingSetupBox(10);

                //get modal dialog
                dialog.ShowDialog(context.Workspace.FrameWindow.Window);

                if (dialog.DialogResult == Melmedex.UI.Toolkit.DialogResult.OK)
                {
                    /// start calculation
                    int nbFile = Convert.ToInt16(dialog.NbFile);
                    // Convert.ToInt16 throws OverflowException for counts outside the Int16 range.
                    // Cancel skips this block and Invoke returns normally.
                    throw new ApplicationBusyException(Core.Locale.Message.Format("new # mixing files = {0}", nbFile));
                }
            }
            else if (existRestartFiles)
            {
                PolyflowSetup polyflowObject = (PolyflowSetup)Utilities.findPolyflowSetup(polyflowReference, context.CommandContext);

                double Smax = 1.0;

                int MaximumStep = 50;
                // Passes 50 steps and an Smax of 1.0 to the dialog's constructor.
                FEMSetupBox dialog = new FEMSetupBox("Evolution", MaximumStep, Smax);

                //get modal dialog
                //
                dialog.ShowDialog(context.Workspace.FrameWindow.Window);

                if (dialog.DialogResult == Melmedex.UI.Toolkit.DialogResult.OK)
                {
                    /// start calculation
                    //
                    int numMaxStep = Convert.ToInt16(dialog.MaxStep);
                    double numSmax = Convert.ToDouble(dialog.Smax);
                    // For example, MaxStep 120 and Smax 2 fill placeholders {0} and {1} with 120
                    // and 2. The exception ends Invoke in place of a normal return.
                    throw new Melmedex.Core.Commands.ApplicationBusyException(Core.Locale.Message.Format("new # steps = {0}, new Smax = {1}", numMaxStep, numSmax));
                }

            }
        }


        public void GuiItemCallBack(GuiInformationContext guiInformation)
        {
            // Hidden by default; every early return below keeps the entry hidden.
            guiInformation.Visible = false;

            var polydataReference = UIHelpers.GetSelectedContainerByEntityType(guiInformation.View, guiInformation.QueryContext.Project, "Melmedex.Polyflow.Addin:PolyflowSolution");
            if (polydataReference == null) return;
    
             // Get the polydata rcObject
            // 
            PolyflowRc polyflowRcObject = (PolyflowRc)Utilities.GetPolyflowRcObject(polydataReference, CurrentContext.AsQueryContext);
            if (polyflowRcObject == null) return;

            PolyflowSolution polyflowSolutionObject = (PolyflowSolution)Utilities.GetPolyflowResObject(polydataReference, CurrentContext.AsQueryContext);
            if (polyflowSolutionObject == null) return;

            // Check if Polyflow software is already running on this part.
            // 
            if (polyflowRcObject.isRunning())                  return;
            // Together with the run-control check above, a run in progress on either object keeps
            // the entry hidden.
            if (polyflowSolutionObject.isRunning())            return;

            // Get the working directory
            //
            string workingDirectory = polyflowRcObject.GetWorkingDirectory(CurrentContext.AsQueryContext);

            // Check if a restart file exists
            //

            bool existMixingFiles = Utilities.existMixingFiles(workingDirectory, CurrentContext.AsQueryContext);
            bool existRestartFiles = Utilities.existRestartFiles(workingDirectory, CurrentContext.AsQueryContext);

        }

    }
}
