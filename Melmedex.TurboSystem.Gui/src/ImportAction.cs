/*
 * Adds a Files-view operation that imports a selected file whose FileType reference is named
 * "BladeGen". Invoke reads the file's FileType and Location properties under a read lock on the
 * file's container. After the lock is released, it passes the location and type reference to
 * ImportFileCommand. GuiItemCallBack applies the same test, one selected file of type "BladeGen",
 * to decide whether the entry is shown and enabled.
 */
using Melmedex.Addins.Infrastructure.StaticHelpers;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.FileManagement;
using Melmedex.Core.FileManagement.Commands;
using Melmedex.Core.Locale;
using Melmedex.Core.ProgressMonitoring;
using Melmedex.UI;
using Melmedex.UI.Attributes;
using Melmedex.UI.Interfaces;

namespace Melmedex.TurboSystem.Gui.Gui
{
    /// <summary>
    /// Class for the Gui object - Import Melmedex.Core.FileManagement files
    /// </summary>
    [GuiOperation("Import onto Schematic")]
    [ContextMenuEntry(MenuLocationString = "Import File", Priority = 42.1f)]
    [Visibility(AttributeOptions.IsToolbarSelected | AttributeOptions.IsContextMenuSelected | AttributeOptions.IsHiddenFromGUI)]
    [ApplicableView("Files")]
    public class ImportAction : IGuiOperation, IGuiOperationContainer
    {
        /// <summary>
        /// Invoke Melmedex.Core.FileManagement file
        /// </summary>
        /// <param name="context"></param>
        public void Invoke(GuiOperationContext context)
        {
            // find the selected files in the file view and load them with the appropriate command
            string selectedLocation;
            // Starting from an empty string means a file with no FileType reference never matches
            // "BladeGen" below, so nothing is imported.
            string type = "";

            UISelection<DataReference> fileSelection = context.View.GetSelection<DataReference>();
            // Only a single selection is handled; with zero or several selected files Invoke does
            // nothing.
            if (fileSelection.Count == 1)
            {

                DataReference dataRef = fileSelection[0];

                DataReference fileType = null;

                IReadDataModel dataModel = context.CommandContext.Project;
                // The lock is disposed before the import command runs, so the command never
                // executes while this read lock is held.
                using (((IReadLockContainer)context.CommandContext).ContainerReadLock(dataRef.Container))
                {
                    dataModel.GetProperty(dataRef, "FileName");

                    // The "as" cast gives null when the property is missing or is not a
                    // DataReference, and type then stays empty.
                    fileType = dataModel.GetProperty(dataRef, "FileType") as DataReference;
                    if (fileType != null)
                    {
                        type = fileType.Name;
                    }

                    // This location string becomes the path handed to the import command.
                    selectedLocation = dataModel.GetProperty(dataRef, "Location") as string;
                }

                if (type == "BladeGen")
                {
                    // InvokeAndWait blocks until the import finishes, and the FileType reference
                    // travels with the path.
                    ImportFileCommand.InvokeAndWait(context.CommandContext, selectedLocation, fileType);
                }
            }
        }

        /// <summary>
        /// Handles the GUI callback from MELMEDEX Workbench.
        /// </summary>
        /// <param name="context"></param>
        public void GuiItemCallBack(GuiInformationContext context)
        {
            // Resetting both flags first means every early return leaves the entry hidden and
            // disabled.
            context.Visible = false;
            context.Enabled = false;

            if (context.View.Name != "Files")
            {
                return;
            }

            string type = string.Empty;
            UISelection<DataReference> fileSelection = context.View.GetSelection<DataReference>();
            context.View.GetSelection<string>();

            if (fileSelection.Count == 1)
            {
                DataReference dataRef = fileSelection[0];
                // Unlike Invoke, this reads the property through the query context helper rather
                // than under an explicit container lock.
                DataReference fileType = DataModelHelper.GetProperty<DataReference>(context.QueryContext, dataRef, "FileType");

                if (fileType == null)
                {
                    return;
                }

                type = fileType.Name;
            }

            // With zero or several selected files, type stays empty and the entry stays hidden;
            // the equality test alone decides visibility.
            if (type != null && type == "BladeGen")
            {
                context.Visible = context.Enabled = true;
            }
        }
    }
}
