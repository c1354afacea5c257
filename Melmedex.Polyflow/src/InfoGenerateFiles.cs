/*
 * Exports the list of generated files for the selected PolyflowSolution's system to
 * generated_files.txt in its working directory, then opens that file in the listing viewer. Invoke
 * resolves the selection to its run-control object, its working directory and its display name. It
 * then walks from the component containing the selection to that component's system, which is the
 * object queried for file names. GuiItemCallBack repeats the same three lookups. It shows the menu
 * entry only when all of them succeed and the MELMEDEX_FRAMEWORK_DEVELOPMENT environment variable
 * is set.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.UI;
using Melmedex.UI.Attributes;
using Melmedex.UI.Interfaces;
using Melmedex.Addins.Infrastructure.StaticHelpers;
using Melmedex.ProjectSchematic;
using Melmedex.ProjectSchematic.Queries;
using Melmedex.Core;



namespace Melmedex.Polyflow
{
    [GuiOperation("Info Generated files ... (Development)", ImageName = "Polyflow")]
    [ContextMenuEntry(Priority = 1.3f, IsDefault = false)]
    [Visibility(AttributeOptions.ShowInGui | AttributeOptions.EnableInGui |  AttributeOptions.AllowStop)]
    public class InfoGenerateFiles : IGuiOperation, IGuiOperationContainer
    {
        /// <summary>
        /// Invoke method for the gui command.
        /// Writes the list of generated files to a text file and opens it in the listing viewer.
        /// </summary>
        /// <param name="context">the gui context  </param> 
        public void Invoke(GuiOperationContext context)
        {

            // Each lookup below stops the command silently on null or on an empty working
            // directory, matching the checks in GuiItemCallBack.
            var polydataReference = UIHelpers.GetSelectedContainerByEntityType(context.View, context.Project, "Melmedex.Polyflow.Addin:PolyflowSolution");
            if (polydataReference == null) return;

            PolyflowRc polyflowRcObject = (PolyflowRc)Utilities.GetPolyflowRcObject(polydataReference, context.CommandContext);
            if (polyflowRcObject == null) return;

            string workingDirectory = polyflowRcObject.GetWorkingDirectory(context.CommandContext);
            if (String.IsNullOrEmpty(workingDirectory)) return;

            string systemName = Addin.GetSystemDisplayName(context.CommandContext, polydataReference);

            // Find the system holding the selected solution
            //
            DataReference comp = Addin.findComponentIncludingObject(context.CommandContext, polydataReference);
            // The component holding the selection is mapped to its system, and printGeneratedFiles
            // is queried with that system together with the display name from above.
            DataReference fluentCFXSystem = GetSystemForComponentQuery.InvokeAndWait(context.CommandContext, comp);

            //Get all generated files
            List<string> resultsGenFile = Addin.printGeneratedFiles(context.CommandContext, fluentCFXSystem, systemName);
            // An empty result still produces a one-line file, so the viewer is always given
            // something to show.
            if (resultsGenFile.Count == 0)
            {
                string str = "No generated files have been found.";
                resultsGenFile.Add(str);
            }

            //Write all generated files in a Txt file and load it
            String filePath = Path.Combine(workingDirectory, "generated_files.txt");
            // StreamWriter creates the file or overwrites an existing generated_files.txt, and
            // Close flushes the lines before the viewer is started on the same path.
            StreamWriter file = new StreamWriter(filePath);
            foreach (string line in resultsGenFile)
            {
                file.WriteLine(line);
            }
            file.Close();

            Console.WriteLine("Starting listing viewer ..");
            // Started without waiting, so Invoke returns while the viewer is still loading the
            // file.
            StartListingViewer.InvokeAsync(context.CommandContext, polydataReference, filePath);

        }

        public void GuiItemCallBack(GuiInformationContext guiInformation)
        {
            guiInformation.Visible = false;

            var polydataReference = UIHelpers.GetSelectedContainerByEntityType(guiInformation.View, guiInformation.QueryContext.Project, "Melmedex.Polyflow.Addin:PolyflowSolution");
            if (polydataReference == null) return;

            PolyflowRc polyflowRcObject = (PolyflowRc)Utilities.GetPolyflowRcObject(polydataReference, guiInformation.QueryContext);
            if (polyflowRcObject == null) return;

            // Get the working directory
            //
            string workingDirectory = polyflowRcObject.GetWorkingDirectory(guiInformation.QueryContext);
            if (String.IsNullOrEmpty(workingDirectory)) return;

            // Any value of the variable enables the entry; only an unset variable leaves it
            // hidden.
            if (Environment.GetEnvironmentVariable("MELMEDEX_FRAMEWORK_DEVELOPMENT") != null)
                guiInformation.Visible = true;
        }

    }


}
