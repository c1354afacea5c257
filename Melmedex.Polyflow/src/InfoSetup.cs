/*
 * A context-menu operation that collects facts about a selected setup into one text and shows it
 * in a modal dialog. The text covers the system type, mesh and data files, restart sources,
 * working directory, task type, the lines of polydata_in_batch.log and a FIPS indicator. Invoke
 * resolves the config, mesh, setup and solution objects from the container, keeps only file paths
 * that exist on disk, and derives the working directory from those paths. The entry appears only
 * while a setup container is selected and the ShowBetaOptions preference is set.
 */
using System;
using System.Collections.Generic;
using System.IO;


using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.Preference.Queries;
using Melmedex.Core.Commands;

using Melmedex.Addins.Infrastructure.StaticHelpers;
using Melmedex.UI;
using Melmedex.UI.Attributes;
using Melmedex.UI.Interfaces;
using Melmedex.UI.Toolkit;

namespace Melmedex.Polyflow
{
    [GuiOperation("Info Setup... (Beta)", ImageName = "Polyflow")]
    [ContextMenuEntry(Priority = 3, IsDefault = false)]
    [Visibility(AttributeOptions.Delete|AttributeOptions.Undo|AttributeOptions.ReadOnly)]
    public class InfoSetup : IGuiOperation, IGuiOperationContainer
    {
        public void Invoke(GuiOperationContext context)
        {
            DataContainerReference setupContainer = UIHelpers.GetSelectedContainerByEntityType(context.View, context.Project, "Melmedex.Polyflow.Addin:PolyflowSetup");

            if (setupContainer == null)
                return;

            // Get config object
            PolydataRc _polydataRC = (PolydataRc)Utilities.GetPolydataRcObject(setupContainer, context.CommandContext);

            if (_polydataRC == null)
                return;

            // Get the system name
            String mysystem = Addin.GetSystemName(context.CommandContext, setupContainer);
            String type = null;

            // Checks run in this order, so a name containing "PFL-EX" wins even if it also
            // contains "PFL-BM". Names with neither marker give the standard type.
            if (mysystem.Contains("PFL-EX"))
                type = "Polyflow for Extrusion";
            else if (mysystem.Contains("PFL-BM"))
                type = "Polyflow for Blow Molding";
            else
                type = "Standard Polyflow";


            // Find associated mesh
            PolyflowMesh mesh = (PolyflowMesh)Utilities.GetPolyflowMshObject(setupContainer, context.CommandContext);
            // A setup without a mesh object leaves the mesh file undefined.
            string meshFile = mesh != null ? mesh.getMshFileName(context.CommandContext) : null;

            // Find associated dat file (setup)
            PolyflowSetup polyflowSetup  = (PolyflowSetup)Utilities.GetPolyflowDatObject(setupContainer, context.CommandContext);
            String setupFile = polyflowSetup.getDatFileName(context.CommandContext);

            // Find associated PA3RC file
            String _fileName = _polydataRC.getPA3RCFileName(context.CommandContext);


            // Find associated results
            PolyflowSolution resultObject = polyflowSetup.GetSolutionObject(context.CommandContext);
            // Empty strings stand for missing results, so the display code below can test them
            // with IsNullOrEmpty.
            String resultObjectName = "";
            String resultObjectRes ="";
            String resultObjectRsf ="";
            if (resultObject != null)
            {
                resultObjectName = resultObject.getResultFileName(context.CommandContext);
                resultObjectRes = resultObject.getRestartFileName(context.CommandContext);
                resultObjectRsf = resultObject.getCsvFileName(context.CommandContext);
            }

            // Placeholders shown when a path is empty or its file does not exist on disk.
            string _meshname  = "undefined";
            string _setupfile = "undefined";
            string _pwd       = "undefined";

            if (!String.IsNullOrEmpty(_fileName) && File.Exists(_fileName))
                _pwd = Path.GetDirectoryName(_fileName);

            // The data file's folder overrides the PA3RC folder when both exist; for example,
            // PA3RC in C:\a and the data file in C:\b give C:\b.
            if (!String.IsNullOrEmpty(setupFile) && File.Exists(setupFile))
            {
                _pwd = Path.GetDirectoryName(setupFile);
                _setupfile = setupFile;
            }

            if (!String.IsNullOrEmpty(meshFile) && File.Exists(meshFile))
            {
                _meshname = meshFile;
            }
            bool fipsError;
            // If neither file exists, _pwd stays "undefined" and the log path becomes the relative
            // path "undefined\polydata_in_batch.log".
            List<String> message = Utilities.ReadConsole(Path.Combine(_pwd, "polydata_in_batch.log"), out fipsError);
            

            // Display
            PrebuiltDialog _dialog = new PrebuiltDialog(DialogButtons.OK);
            _dialog.Size = new Melmedex.UI.Toolkit.Drawing.Size(600, 200);

            string text = 
                "Current system type : " + type + "\n" +
                "Current Mesh file : " + _meshname + "\n" +
                "Current Data file : " + _setupfile + "\n";

            // A CSV file takes precedence: when it is set, the result and restart files are not
            // listed. Otherwise each of them is listed only if it is non-empty.
            if (!String.IsNullOrEmpty(resultObjectRsf))
            {
                text += "Restarting from old CSV file : ";
                 text += resultObjectRsf;
                text += "\n";
            }
            else
            {
                 if (!String.IsNullOrEmpty(resultObjectName))
                 {
                     text += "Restarting from old result file : ";
                     text += resultObjectName;
                     text += "\n";
                 }
                if (!String.IsNullOrEmpty(resultObjectRes))
                {
                    text += "      and from old restart file : ";
                    text += resultObjectRes;
                    text += "\n";

                }
            }

            
            text +=  "Current working directory : ";
            text += _pwd;
            text +=  "\n";
            text +=  "Current task type : ";
            text += polyflowSetup.TaskType;
            text += "\n";
            text +=  "Current license manager :  Melmedex";
            text += "\n";
            // The log section is added only when ReadConsole returned lines.
            if (message.Count > 0)
            {
                text += "\n";
                text += "Info setup update :\n";
                text += "\n";
                foreach (String t in message)
                {
                    text += t;
                    text += "\n";
                }
            }

            // Shows "FIPS off" when hasMD5ServiceProvider returns true and "FIPS on" otherwise.
            if (Utilities.hasMD5ServiceProvider())
                text += "FIPS off\n";
            else
                text += "FIPS on\n";

            Label label = new UI.Toolkit.Label(text);
            _dialog.SetControl(label);
            _dialog.StartLocation = Melmedex.UI.Toolkit.Dialog.DialogStartLocation.CenterScreen;
            _dialog.ShowDialog();
        }


        public void GuiItemCallBack(GuiInformationContext guiInformation)
        {
            // hide information for current system
            guiInformation.Visible = false;

            DataContainerReference systemContainer = UIHelpers.GetSelectedContainerByEntityType(guiInformation.View, guiInformation.QueryContext.Project, "Melmedex.Polyflow.Addin:PolyflowSetup");

            if (systemContainer == null)
                return;

            // Once a setup container is selected, visibility depends on the preference alone; no
            // objects or files are checked here.
            if (IsBetaKeySelected(guiInformation.QueryContext))
                guiInformation.Visible = true;
        }

        private bool IsBetaKeySelected(IQueryContext context)
        {
            // The preference value is cast directly to bool.
            return (bool)GetPreferenceValueQuery.InvokeAndWait(context, "ShowBetaOptions");
        }
    }

}
