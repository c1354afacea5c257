/*
 * Reads a Turbo Setup .xml case file into the selected TS Setup container on the project
 * schematic. GuiItemCallBack always enables the entry but makes it visible only for a TS Setup
 * container on a "Win32" or "Win64" platform. Invoke gets the path from an open dialog and records
 * it in the recently used list. It then passes the container and file name to
 * ReadTurboSetupFileCommand.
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
    [GuiOperation("Read Case File... ", ImageName = "CFXTGClassic", AllowNestedOperations = true)]
    [ContextMenuEntry(Priority = 50.5f, IsDefault = false), ToggleVisibilityContainerType("Melmedex.TurboSystem.TSBase.TSBaseAddin:TS Setup")]
    [Visibility(AttributeOptions.IsToolbarSelected | AttributeOptions.IsContextMenuSelected), ApplicableView("ProjectSchematic")]
    public class ReadTurboSetupFile : IGuiOperation, IGuiOperationContainer
    {

        /// <summary>
        /// Invoke the Read Case File
        /// </summary>
        public void Invoke(GuiOperationContext context)
        {
            // With no single selected container, Invoke returns before asking for a file.
            DataContainerReference container = context.View.GetSingleUISelection<DataContainerReference>();

            if (container == null)
                return;

            // Get file name to load
            System.String fileName;
            // The filter lists .xml case files first, and the start folder comes from the history
            // keyed by this class's type name.
            if (FileDialog.ShowOpenDialog(
                    context.Workspace.FrameWindow.Window,
                    RecentlyUsedFilesManager.GetLastDirectory(GetType().ToString()),
                    Message.Format("Turbo Setup Case (*.xml)|*.xml|All Files (*)|*"),
                    FileDialogFlags.None,
                    out fileName) == DialogResult.OK)
            {
                // The path is remembered only when OK was pressed.
                RecentlyUsedFilesManager.AddFile(fileName, GetType().ToString());
                // Unlike the other commands here, this call receives only the container and file
                // name, with no command context.
                ReadTurboSetupFileCommand.InvokeAndWait(container, fileName);
            }
        }

        /// <summary>
        /// Declares whether the Read Case File is to be made available.
        /// </summary>
        public void GuiItemCallBack(GuiInformationContext context)
        {
            // Enabled is fixed to true, so Visible alone controls availability.
            context.Enabled = true;
            context.Visible = false;

            DataContainerReference container = context.View.GetSingleUISelection<DataContainerReference>();

            if (container == null)
                return;

            DataReference component = context.View.GetSingleUISelection<DataReference>();
            string type = ((IExecutionContext)context.QueryContext).Project.GetContainerType(container);

            // Only an exact match on the TS Setup type id can make the entry visible.
            if (type == "Melmedex.TurboSystem.TSBase.TSBaseAddin:TS Setup")
            {
                // Turbo Geometry is not supported on Linux based operating systems
                bool isTurboGeo = true;
                // A platform string other than "Win32" or "Win64" keeps the entry hidden.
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
