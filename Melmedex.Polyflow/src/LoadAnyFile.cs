/*
 * A context-menu operation that lets the user pick any file and adds it to the selected setup
 * container through the AddFile command. The open dialog starts in the last directory stored under
 * the "PolyflowRecentlyUsedFiles" key. A chosen file that exists is recorded under that key before
 * the command runs. The entry shows only when the setup container has a config object.
 */
using Melmedex.Addins.Infrastructure.StaticHelpers;
using Melmedex.UI;
using Melmedex.UI.Attributes;
using Melmedex.UI.Interfaces;
using Melmedex.UI.Toolkit;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataModel;
using Melmedex.Core.Commands;
using Melmedex.Core.FileManagement;

namespace Melmedex.Polyflow
{
    [GuiOperation("Import any file ...", ImageName = "import")]
    [ContextMenuEntry(Priority = 1.4f, IsDefault = false)]
    [Visibility(AttributeOptions.Delete | AttributeOptions.Undo | AttributeOptions.ReadOnly)]
    public class LoadAnyFile : IGuiOperation, IGuiOperationContainer
    {
        public void Invoke(GuiOperationContext context)
        {
            DataContainerReference setupContainer = UIHelpers.GetSelectedContainerByEntityType(context.View, context.Project, "Melmedex.Polyflow.Addin:PolyflowSetup");

            if (setupContainer == null)
                return;

            string fileLocation;

            string LastDirectory = RecentlyUsedFilesManager.GetLastDirectory("PolyflowRecentlyUsedFiles");
            if (FileDialog.ShowOpenDialog(null, LastDirectory, c_FileFilter, out fileLocation) == DialogResult.OK)
            {
                string filepath = fileLocation;
                // The path is checked on disk after the dialog closes, so a typed name of a file
                // that does not exist adds nothing and is not recorded.
                if (System.IO.File.Exists(filepath))
                {
                    // The file is recorded before the command runs, so it stays in the recent list
                    // whatever the command's outcome.
                    RecentlyUsedFilesManager.AddFile(filepath, "PolyflowRecentlyUsedFiles");

                    // Send the request
                    AddFile.InvokeAndWait(context.CommandContext, setupContainer, filepath);
                }
            }
        }

        public void GuiItemCallBack(GuiInformationContext guiInformation)
        {
            guiInformation.Visible = false;
            DataContainerReference systemContainer = UIHelpers.GetSelectedContainerByEntityType(guiInformation.View, guiInformation.QueryContext.Project, "Melmedex.Polyflow.Addin:PolyflowSetup");

            if (systemContainer == null)
                return;

            // Get config object
            PolydataRc _polydataRC = (PolydataRc)Utilities.GetPolydataRcObject(systemContainer, CurrentContext.AsQueryContext);

            if (_polydataRC == null)
                return;

            guiInformation.Visible = true;
        }

        /// <summary>
        /// A single filter entry labelled "Any File (*)" whose two patterns, both "*", match every
        /// file name.
        /// </summary>
        private static readonly string c_FileFilter = "Any File (*)|*;*";

    }
}
