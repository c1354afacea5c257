/*
 * Lets the user pick a BladeGen .bgd file and import it into the selected Vista component on the
 * project schematic. The accepted container types are TS VistaRTD, TS VistaCCD, TS VistaCPD and TS
 * VistaAFDMeanline. GuiItemCallBack shows the entry only when the selected container is one of
 * these four types and the configured platform is "Win32" or "Win64". Invoke asks for the file and
 * records it in the recently used list. It then hands the container and path to
 * ImportBladeGenFileToVistaToolsCommand and waits for it.
 */
using Melmedex.Core;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.FileManagement;
using Melmedex.Core.Locale;
using Melmedex.TurboSystem.TSBase.Commands;
using Melmedex.UI;
using Melmedex.UI.Attributes;
using Melmedex.UI.Interfaces;
using Melmedex.UI.Toolkit;
using Melmedex.Utilities;

namespace Melmedex.TurboSystem.Gui.Gui
{
    /// <summary>
    /// Class for the Gui object - Read Case File
    /// </summary>
    [GuiOperation("Import BladeGen File...", ImageName = "BladeGen", AllowNestedOperations = true)]
    [ContextMenuEntry(Priority = 50.5f, IsDefault = true), ToggleVisibilityContainerType("Melmedex.TurboSystem.TSBase.TSBaseAddin:TS VistaRTD"), ToggleEnablingContainerType("Melmedex.TurboSystem.TSBase.TSBaseAddin:TS VistaRTD")]  
    [ToggleVisibilityContainerType("Melmedex.TurboSystem.TSBase.TSBaseAddin:TS VistaCCD"), ToggleEnablingContainerType("Melmedex.TurboSystem.TSBase.TSBaseAddin:TS VistaCCD")]
    [ToggleVisibilityContainerType("Melmedex.TurboSystem.TSBase.TSBaseAddin:TS VistaCPD"), ToggleEnablingContainerType("Melmedex.TurboSystem.TSBase.TSBaseAddin:TS VistaCPD")]
    [ToggleVisibilityContainerType("Melmedex.TurboSystem.TSBase.TSBaseAddin:TS VistaAFDMeanline"), ToggleEnablingContainerType("Melmedex.TurboSystem.TSBase.TSBaseAddin:TS VistaAFDMeanline")]
    [Visibility(AttributeOptions.IsToolbarSelected | AttributeOptions.IsContextMenuSelected), ApplicableView("ProjectSchematic")]
    public class ImportBladeGenFileToVistaTools : IGuiOperation, IGuiOperationContainer
    {

        /// <summary>
        /// Invoke the Read Case File
        /// </summary>
        public void Invoke(GuiOperationContext context)
        {
            // When no single container is selected this is null, and Invoke returns before any
            // dialog opens.
            DataContainerReference container = context.View.GetSingleUISelection<DataContainerReference>();

            if (container == null)
                return;

            // Get file name to load
            System.String fileName;
            // The dialog starts in the last directory stored under this class's type name, the
            // same key AddFile uses below, so each pick seeds the next one.
            if (FileDialog.ShowOpenDialog(
                    context.Workspace.FrameWindow.Window,
                    RecentlyUsedFilesManager.GetLastDirectory(GetType().ToString()),
                    Message.Format("BladeGen Files (*.bgd)|*.bgd|All Files (*)|*"),
                    FileDialogFlags.None,
                    out fileName) == DialogResult.OK)
            {
                // The file is recorded only after OK; a cancelled dialog leaves the history
                // untouched and runs no command.
                RecentlyUsedFilesManager.AddFile(fileName, GetType().ToString());  
                // InvokeAndWait blocks until the import command returns.
                ImportBladeGenFileToVistaToolsCommand.InvokeAndWait(context.CommandContext, container, fileName);
            }
        }

        /// <summary>
        /// Declares whether the Read blade geometry File is to be made available.
        /// </summary>
        public void GuiItemCallBack(GuiInformationContext context)
        {
            // Enabled is always true, so Visible alone decides whether the entry can be used; it
            // starts false and is set true only after every check passes.
            context.Enabled = true;
            context.Visible = false;

            DataContainerReference container = context.View.GetSingleUISelection<DataContainerReference>();

            if (container == null)
                return;

            DataReference component = context.View.GetSingleUISelection<DataReference>();
            // The container type string is compared exactly against the four type ids also named
            // in the class attributes.
            string type = ((IExecutionContext)context.QueryContext).Project.GetContainerType(container);

            if (type == "Melmedex.TurboSystem.TSBase.TSBaseAddin:TS VistaRTD" || 
                type == "Melmedex.TurboSystem.TSBase.TSBaseAddin:TS VistaCCD" ||
                type == "Melmedex.TurboSystem.TSBase.TSBaseAddin:TS VistaCPD" ||
                type == "Melmedex.TurboSystem.TSBase.TSBaseAddin:TS VistaAFDMeanline")
            {
                // Turbo Geometry is not supported on Linux based operating systems
                bool isTurboGeo = true;
                // Any platform string other than exactly "Win32" or "Win64" leaves the entry
                // hidden; for example "Linux64" makes isTurboGeo false.
                if (ApplicationConfiguration.DefaultConfiguration.Platform != "Win32" && ApplicationConfiguration.DefaultConfiguration.Platform != "Win64")
                {
                    isTurboGeo = false; // architecture is linux
                }

                if (isTurboGeo)
                {
                    context.Visible = true;
                }
            }
        }
    }
}
