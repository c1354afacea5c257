/*
 * Provides the context-menu operation that imports a Polyflow .dat setup file into the selected
 * setup container. Invoke opens a file dialog in the directory last recorded under the Polyflow
 * recently-used key, adds the chosen file to that list, and then runs ImportSetup synchronously.
 * GuiItemCallBack shows the entry only while the setup is not running and a PolydataRc object
 * exists for the container.
 */
using System;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.FileManagement;
using Melmedex.UI.Attributes;
using Melmedex.UI.Interfaces;
using Melmedex.Utilities;
using Melmedex.UI;
using Melmedex.UI.Toolkit;
using Melmedex.Addins.Infrastructure.StaticHelpers;
using System.IO;
using Melmedex.Core.Locale;
namespace Melmedex.Polyflow
{
    [GuiOperation("Import Polyflow Dat ...", ImageName = "import")]
    [ContextMenuEntry(Priority = 1.2f, IsDefault = false)]
    [Visibility(AttributeOptions.KeystrokesDisabled | AttributeOptions.PlayBackDisabled)]
    public class LoadDataFile : IGuiOperation, IGuiOperationContainer
    {
        /// <summary>
        /// The filter string uses the toolkit's description|patterns form; the part after the bar
        /// lists the patterns offered in the open dialog.
        /// </summary>
        static readonly string c_FileFilter = "Polyflow Data File (*dat)|*.dat;*dat";

        #region IGuiOperation Members
        public void Invoke(GuiOperationContext context)
        {
            DataContainerReference myDataContainerRef = UIHelpers.GetSelectedContainerByEntityType(context.View, context.Project, "Melmedex.Polyflow.Addin:PolyflowSetup");
            if (null == myDataContainerRef) return;

            String datFileName;
            // The mesh and udf importers use the same key, so all three dialogs open in the same
            // last-used directory and add to one shared list.
            String lastDirName = RecentlyUsedFilesManager.GetLastDirectory("PolyflowRecentlyUsedFiles");
            DialogResult res = Melmedex.UI.Toolkit.FileDialog.ShowOpenDialog(
                null,
                lastDirName, 
                c_FileFilter, 
                FileDialogOptions.None, 
                out datFileName);

            if (res == DialogResult.OK)
            {
                string dat = datFileName;
                // A cancelled dialog or a path that does not exist leads to no import and leaves
                // the recently-used list unchanged.
                if (File.Exists(dat))
                {
                    bool addresult = RecentlyUsedFilesManager.AddFile(dat, "PolyflowRecentlyUsedFiles");

                    // InvokeAndWait blocks until ImportSetup has finished with the file.
                    ImportSetup.InvokeAndWait(context.CommandContext, myDataContainerRef, dat);
                }
            }
        }

        public void GuiItemCallBack(GuiInformationContext guiInformation)
        {
            guiInformation.Visible = false;
            DataContainerReference myDataContainerRef = UIHelpers.GetSelectedContainerByEntityType(guiInformation.View, guiInformation.QueryContext.Project, "Melmedex.Polyflow.Addin:PolyflowSetup");
            if (null == myDataContainerRef) return;
            PolyflowSetup myDatObject = (PolyflowSetup)Utilities.GetPolyflowDatObject(myDataContainerRef, guiInformation.QueryContext);
            if (null == myDatObject) return;
            // Importing into a setup that is currently running is not offered.
            if (myDatObject.isRunning()) return;

            PolydataRc myPolydataRcObject = (PolydataRc)Utilities.GetPolydataRcObject(myDataContainerRef, CurrentContext.AsQueryContext);
            if (null == myPolydataRcObject) return;

            guiInformation.Visible = true;
        }
        #endregion

    }
}
