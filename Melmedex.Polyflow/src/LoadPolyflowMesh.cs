/*
 * Offers the Import Mesh context-menu entry for a selected Polyflow setup container. Invoke lets
 * the user pick a mesh file in one of several listed formats, starting in the shared Polyflow
 * last-used directory. It then adds the file to the recently-used list and runs ImportMesh
 * synchronously. GuiItemCallBack hides the entry unless setup, mesh and PolydataRc objects all
 * exist, the mesh has no upstream source of the checked kinds, and the setup is not running.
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
using Melmedex.Core.Locale;

namespace Melmedex.Polyflow
{
    [GuiOperation("Import Mesh ...", ImageName = "import")]
    [ContextMenuEntry(Priority = 1.1f, IsDefault = false)]
    [Visibility(AttributeOptions.KeystrokesDisabled | AttributeOptions.PlayBackDisabled)]
    public class LoadPolyflowMesh : IGuiOperation, IGuiOperationContainer
    {
        /// <summary>
        /// Each pair is description|patterns. The Polyflow and Fluent entries share the msh
        /// patterns, and two entries share poly. Only the path is passed on to ImportMesh, so it
        /// carries no record of which filter was chosen.
        /// </summary>
        static readonly string c_FileFilter = "Polyflow Mesh File (*msh)|*msh;*.msh|Gambit Neutral File (*neu)|*neu;*.neu|MELMEDEX Meshing File (*poly)|*poly;*.poly|Polycem neutral File (*poly)|*poly;*.poly|Fluent Mesh File (*msh)|*msh;*.msh";

        #region IGuiOperation Members
        public void Invoke(GuiOperationContext context)
        {
            DataContainerReference myDataContainerRef = UIHelpers.GetSelectedContainerByEntityType(context.View, context.Project, "Melmedex.Polyflow.Addin:PolyflowSetup");
            if (null == myDataContainerRef) return;

            String mshFileName;
            String lastDirName = RecentlyUsedFilesManager.GetLastDirectory("PolyflowRecentlyUsedFiles");
            DialogResult res = Melmedex.UI.Toolkit.FileDialog.ShowOpenDialog(
                null,
                lastDirName, 
                c_FileFilter, 
                FileDialogOptions.None, 
                out mshFileName);

            if (res == DialogResult.OK)
            {
                string msh = mshFileName;
                if (System.IO.File.Exists(msh))
                {
                    bool addresult = RecentlyUsedFilesManager.AddFile(msh, "PolyflowRecentlyUsedFiles");

                    ImportMesh.InvokeAndWait(context.CommandContext, myDataContainerRef, msh);
                }
            }
        }

        public void GuiItemCallBack(GuiInformationContext guiInformation)
        {
            guiInformation.Visible = false;
            DataContainerReference myDataContainerRef = UIHelpers.GetSelectedContainerByEntityType(guiInformation.View, guiInformation.QueryContext.Project, "Melmedex.Polyflow.Addin:PolyflowSetup");
            if (null == myDataContainerRef) return;
            PolyflowSetup myDatObject = (PolyflowSetup)Utilities.GetPolyflowDatObject(myDataContainerRef, CurrentContext.AsQueryContext);
            if (null == myDatObject) return;

            // The mesh object is fetched by its type name under Addin.polyflowDatContainerKey;
            // without it there is nothing to import into.
            PolyflowMesh myMshObject = (PolyflowMesh)Utilities.GetMyObject(myDataContainerRef, "PolyflowMesh", CurrentContext.AsQueryContext, Addin.polyflowDatContainerKey);
            if (null == myMshObject) return;

            PolydataRc myPolydataRcObject = (PolydataRc)Utilities.GetPolydataRcObject(myDataContainerRef, CurrentContext.AsQueryContext);
            if (null == myPolydataRcObject) return;

            // If the mesh already has an upstream source, importing a file is not offered, so a
            // file cannot replace a mesh that is fed from elsewhere. The sources checked are a
            // generated simulation mesh, a transfer mesh, a Polyflow solution or a Fluent TGrid
            // mesh.
            if (myMshObject.existSourceReferences("SimulationGeneratedMesh", CurrentContext.AsCommandContext)) return;

            bool pTransferMesh = myMshObject.existSourceReferences("PolyflowTransferMesh", CurrentContext.AsCommandContext);
            bool pPolySolutionExist = myMshObject.existSourceReferences("PolyflowSolution", CurrentContext.AsCommandContext);
            if (pTransferMesh || pPolySolutionExist) return;

            bool pFluentTGridMesh = myMshObject.existSourceReferences("FluentTGridMesh", CurrentContext.AsCommandContext);
            if (pFluentTGridMesh) return;

            // Importing while the setup is running is not offered, even when every check above
            // passes.
            if (myDatObject.isRunning()) return;

            guiInformation.Visible = true;
        }
        #endregion
    }
}
