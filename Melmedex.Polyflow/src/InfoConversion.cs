/*
 * A context-menu operation that shows the lines of convert.log, from a selected setup's working
 * directory, in a modal dialog. The entry is visible only when the container has a setup object, a
 * config object, a non-empty working directory and an existing convert.log. Invoke repeats just
 * the container and config lookups, and it throws when the config object is missing.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;


using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.Commands;
using Melmedex.Core.FileManagement.Queries;

using Melmedex.Addins.Infrastructure.StaticHelpers;
using Melmedex.UI;
using Melmedex.UI.Attributes;
using Melmedex.UI.Interfaces;
using Melmedex.UI.Toolkit;


namespace Melmedex.Polyflow
{
    [GuiOperation("Info Conversion...", ImageName = "Polyflow")]
    [ContextMenuEntry(Priority = 3, IsDefault = false)]
    [Visibility(AttributeOptions.Delete|AttributeOptions.Undo|AttributeOptions.ReadOnly)]
    public class InfoConversion : IGuiOperation, IGuiOperationContainer
    {
        public void Invoke(GuiOperationContext context)
        {
            DataContainerReference setupContainer = UIHelpers.GetSelectedContainerByEntityType(context.View, context.Project, "Melmedex.Polyflow.Addin:PolyflowSetup");

            if (setupContainer == null)
                return;

            // Get config object
            PolydataRc _polydataRC = (PolydataRc)Utilities.GetPolydataRcObject(setupContainer, context.CommandContext);

            // Unlike the visibility callback, a missing config object here raises an error instead
            // of returning quietly.
            if (_polydataRC == null)
                 throw new ApplicationException(Core.Locale.Message.Format("PolydataPreference object not found!"));

            bool fipsError;
            // ReadConsole also reports fipsError through an out parameter, which this method does
            // not use.
            List<String> message = Utilities.ReadConsole(Path.Combine(_polydataRC.GetWorkingDirectory(context.CommandContext), "convert.log"), out fipsError);
            StringBuilder sb = new StringBuilder();
            // Each line gets a leading space and a trailing newline; for example, lines "a" and
            // "b" become " a\n b\n".
            foreach (String t in message)
            {
                sb.Append(" ");
                sb.Append(t);
                sb.Append("\n");
            }

            // Display
            PrebuiltDialog _dialog = new PrebuiltDialog(DialogButtons.OK);
            _dialog.Size = new Melmedex.UI.Toolkit.Drawing.Size(370, 200);
            Label label = new UI.Toolkit.Label(sb.ToString());
            _dialog.SetControl(label);
            _dialog.StartLocation = Melmedex.UI.Toolkit.Dialog.DialogStartLocation.CenterScreen;
            _dialog.ShowDialog();

            
        }


        public void GuiItemCallBack(GuiInformationContext guiInformation)
        {

            // Starts hidden so that every early return below keeps the entry off.
            guiInformation.Visible = false;
            DataContainerReference systemContainer = UIHelpers.GetSelectedContainerByEntityType(guiInformation.View, guiInformation.QueryContext.Project, "Melmedex.Polyflow.Addin:PolyflowSetup");

            if (systemContainer == null)
                return;

            // Check data object
            PolyflowSetup polyflowSetup = (PolyflowSetup)Utilities.GetPolyflowDatObject(systemContainer, guiInformation.QueryContext);

            if (polyflowSetup == null)
                return;

            // Get config object
            PolydataRc _polydataRC = (PolydataRc)Utilities.GetPolydataRcObject(systemContainer, CurrentContext.AsQueryContext);

            if (_polydataRC == null)
                return;


            // Get working directory
            String wd = _polydataRC.GetWorkingDirectory(guiInformation.QueryContext);
            if (String.IsNullOrEmpty(wd))
                return;

            String convertFile = Path.Combine(wd, "convert.log");

            // The log file's presence is the last condition; without it, Invoke would have nothing
            // to show.
            if (!File.Exists(convertFile))
                return;

            guiInformation.Visible = true;
        }
    }
}
