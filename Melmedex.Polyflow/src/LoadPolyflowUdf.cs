/*
 * Adds the Import Udf context-menu entry for a selected Polyflow setup container. Invoke follows
 * the same steps as the dat and mesh importers: it opens a file dialog in the shared last-used
 * directory, records the chosen existing file in the recently-used list, then runs ImportUDF
 * synchronously. GuiItemCallBack only requires that a PolydataRc object exists; unlike those
 * importers, it does not check whether the setup is running.
 */
using System;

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
    [GuiOperation("Import Udf ...", ImageName = "import")]
    [ContextMenuEntry(Priority = 1.3f, IsDefault = false)]
    [Visibility(AttributeOptions.KeystrokesDisabled | AttributeOptions.PlayBackDisabled)]
    public class LoadPolyflowUdf : IGuiOperation, IGuiOperationContainer
    {
        static readonly string c_FileFilter = "Polyflow Udf File (*udf)|*udf;*.udf";

        #region IGuiOperation Members
        public void Invoke(GuiOperationContext context)
        {
            DataContainerReference myDataContainerRef = UIHelpers.GetSelectedContainerByEntityType(context.View, context.Project, "Melmedex.Polyflow.Addin:PolyflowSetup");
            // Without a selected setup container, no file dialog is opened.
            if (null == myDataContainerRef) return;

            String udfFileName;
            String lastDirName = RecentlyUsedFilesManager.GetLastDirectory("PolyflowRecentlyUsedFiles");
            DialogResult res = Melmedex.UI.Toolkit.FileDialog.ShowOpenDialog(
                null,
                lastDirName, 
                c_FileFilter, 
                FileDialogOptions.None, 
                out udfFileName);

            if (res == DialogResult.OK)
            {
                string udf = udfFileName;
                // A cancelled dialog or a path that does not exist leads to no import and leaves
                // the recently-used list unchanged.
                if (File.Exists(udf))
                {
                    bool addresult = RecentlyUsedFilesManager.AddFile(udf, "PolyflowRecentlyUsedFiles");

                    // InvokeAndWait blocks until ImportUDF has run on the chosen file.
                    ImportUDF.InvokeAndWait(context.CommandContext, myDataContainerRef, udf);
                }
            }
        }

        public void GuiItemCallBack(GuiInformationContext guiInformation)
        {
            // The entry starts hidden, so any failed lookup below keeps it hidden.
            guiInformation.Visible = false;
            DataContainerReference myDataContainerRef = UIHelpers.GetSelectedContainerByEntityType(guiInformation.View, guiInformation.QueryContext.Project, "Melmedex.Polyflow.Addin:PolyflowSetup");
            if (null == myDataContainerRef) return;

            PolydataRc myPolydataRcObject = (PolydataRc)Utilities.GetPolydataRcObject(myDataContainerRef, CurrentContext.AsQueryContext);
            if (null == myPolydataRcObject) return;

            guiInformation.Visible = true;
        }
        #endregion
    }
}
