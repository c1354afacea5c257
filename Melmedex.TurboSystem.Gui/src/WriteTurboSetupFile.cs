/*
 * Adds a "Write Case File..." context-menu command that asks for a target .xml file and writes the
 * selected Turbo Setup container to it through WriteTurboSetupFileCommand. GuiItemCallBack shows
 * the entry only for a TS Setup container on a Windows platform. Invoke keys
 * RecentlyUsedFilesManager by this type's full name, both to pick the dialog's starting directory
 * and to record the chosen file.
 */
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.FileManagement;
using Melmedex.ProjectSchematic;
using Melmedex.TurboSystem.TSBase.Commands;
using Melmedex.UI;
using Melmedex.UI.Attributes;
using Melmedex.UI.Interfaces;
using Melmedex.UI.Toolkit;
using Melmedex.Utilities;
using static Melmedex.Core.Locale.Message;

namespace Melmedex.TurboSystem.Gui.Gui
{

    /// <summary>
    /// Gui item for writting setup file.
    /// </summary>
    [GuiOperation("Write Case File... ", ImageName = "CFXTGClassic", AllowNestedOperations = true)]
    [ContextMenuEntry(Priority = 50.5f, IsDefault = false)]
    [ToggleVisibilityContainerType("Melmedex.TurboSystem.TSBase.TSBaseAddin:TS Setup")]
    [Melmedex.UI.Attributes.Visibility(Melmedex.UI.Attributes.AttributeOptions.ProjectIsSaved)]
    [ApplicableView("ProjectSchematic")]
    public class WriteTurboSetupFile : IGuiOperation, IGuiOperationContainer
    {
        /// <summary>
        /// Performs operation on execution.
        /// </summary>
        public void Invoke(GuiOperationContext context)
        {
            // Unlike the other operations, this one uses no view type check, status message or
            // progress monitor, and only a missing container selection stops the call.
            DataContainerReference turboSetupRef = context.View.GetSingleUISelection<DataContainerReference>();
            if (turboSetupRef == null)
            {
                return;
            }

            string selectedPath;
            int selIndex;

            // The dialog opens in the last directory remembered under GetType().ToString(),
            // filters to *.xml and suggests "turbo.xml". Cancelling writes nothing and records
            // nothing.
            if (FileDialog.ShowFileDialog(
                context.Workspace.FrameWindow.Window,
                true,
                RecentlyUsedFilesManager.GetLastDirectory(GetType().ToString()),
                Format("Turbo Setup Case (*.xml)|*.xml"),
                0,
                out selectedPath,
                out selIndex,
                "Write Turbo Setup Case",
                "turbo.xml",
                true) == DialogResult.OK)
            {
                // Recording the path under the same key that GetLastDirectory reads ties the
                // chosen file to the directory the next dialog starts from.
                RecentlyUsedFilesManager.AddFile(selectedPath, GetType().ToString());

                WriteTurboSetupFileCommand.InvokeAndWait(turboSetupRef, selectedPath);
            }
        }

        /// <summary>
        /// Gui information to show in context menu.
        /// </summary>
        public void GuiItemCallBack(GuiInformationContext context)
        {
            // Enabled stays true throughout, so visibility alone controls the entry. It starts
            // hidden so that early returns leave it out.
            context.Enabled = true;
            context.Visible = false;

            DataContainerReference turboSetupRef = context.View.GetSingleUISelection<DataContainerReference>();
            if (turboSetupRef == null)
            {
                return;
            }

            DataReference selection = context.View.GetSingleUISelection<DataReference>();
            // The entry becomes visible only when the container type is exactly TS Setup and the
            // platform is "Win32" or "Win64".
            if (context.QueryContext.Project.GetContainerType(turboSetupRef) == "Melmedex.TurboSystem.TSBase.TSBaseAddin:TS Setup")
            {
                if (ApplicationConfiguration.DefaultConfiguration.Platform == "Win32" || ApplicationConfiguration.DefaultConfiguration.Platform == "Win64")
                {
                    context.Visible = true;
                }
            }
        }
    }
}
