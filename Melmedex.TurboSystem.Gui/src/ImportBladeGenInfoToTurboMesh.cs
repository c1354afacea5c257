/*
 * Offers a beta command that loads a BladeGen .inf file into a selected TS Mesh container on the
 * project schematic. The entry is visible only for a TS Mesh container while the "ShowBetaOptions"
 * preference is true. It is enabled only when, in addition, the view is a ProjectSchematicView,
 * the selected component is not a sharing slave, and the container has no sources. Invoke asks for
 * the file and records it in the recently used list. It then passes the container and path to
 * ImportBladeGenInfoToTurboMeshCommand and waits.
 */
using Melmedex.Core;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.FileManagement;
using Melmedex.Core.Locale;
using Melmedex.Core.Preference.Queries;
using Melmedex.ProjectSchematic;
using Melmedex.ProjectSchematic.Queries;
using Melmedex.ProjectSchematic.View;
using Melmedex.TurboSystem.TSBase.Commands;
using Melmedex.UI;
using Melmedex.UI.Attributes;
using Melmedex.UI.Interfaces;
using Melmedex.UI.Toolkit;

namespace Melmedex.TurboSystem.Gui.Gui
{
    /// <summary>
    /// Class for the Gui object - Loading Blade Geometry to Turbo Mesh (Beta)
    /// </summary>
    [GuiOperation("Load BladeGen (Beta)", ImageName = "BladeGen", AllowNestedOperations = true)]
    [ContextMenuEntry(Priority = 50.6f, IsDefault = true)]
    [ToggleVisibilityContainerType("Melmedex.TurboSystem.TSBase.TSBaseAddin:TS Mesh")]
    [Visibility(AttributeOptions.IsMenuSelected | AttributeOptions.IsToolbarSelected | AttributeOptions.IsContextMenuSelected), ApplicableView("ProjectSchematic")]
    public class ImportBladeGenInfoToTurboMesh : IGuiOperation, IGuiOperationContainer
    {
        /// <summary>
        /// Invoke Loading Blade Geometry To Turbo Mesh (Beta)
        /// </summary>
        public void Invoke(GuiOperationContext context)
        {
            // A null selection ends Invoke before the file dialog is shown.
            DataContainerReference container = context.View.GetSingleUISelection<DataContainerReference>();

            if (container == null)
                return;

            // Get file name to load
            System.String fileName;
            // The start folder is keyed by this class's type name, the same key AddFile writes
            // after a successful pick.
            if (FileDialog.ShowOpenDialog(
                    context.Workspace.FrameWindow.Window,
                    RecentlyUsedFilesManager.GetLastDirectory(GetType().ToString()),
                    Message.Format("BladeGen Files (*.inf)|*.inf|All Files (*)|*"),
                    FileDialogFlags.None,
                    out fileName) == DialogResult.OK)
            {
                RecentlyUsedFilesManager.AddFile(fileName, GetType().ToString());
                // This runs only when the dialog returns OK, and InvokeAndWait blocks until the
                // load completes.
                ImportBladeGenInfoToTurboMeshCommand.InvokeAndWait(context.CommandContext, container, fileName);
            }
        }

        /// <summary>
        /// Declares whether the Read blade geometry File is to be made available.
        /// </summary>
        public void GuiItemCallBack(GuiInformationContext context)
        {
            // Both flags start false, so every early return below leaves the entry hidden or
            // greyed out.
            context.Enabled = false;
            context.Visible = false;

            DataContainerReference container = context.View.GetSingleUISelection<DataContainerReference>();

            if (container == null)
                return;

            DataReference component = context.View.GetSingleUISelection<DataReference>();
            string type = ((IExecutionContext)context.QueryContext).Project.GetContainerType(container);

            // The preference value is cast straight to bool, and both the container type and this
            // preference must hold for the entry to appear.
            if (type == "Melmedex.TurboSystem.TSBase.TSBaseAddin:TS Mesh" &&
                (bool)GetPreferenceValueQuery.InvokeAndWait(context.QueryContext, "ShowBetaOptions"))
            {
                // Visible is set before the remaining checks, so failing any of them shows the
                // entry disabled rather than hiding it.
                context.Visible = true;

                // only allow operation from Project Schematic
                if (!(context.View is ProjectSchematicView))
                {
                    return;
                }

                // Check whether the selection is sharing with another component
                ProjectSchematicView schematicView = (ProjectSchematicView)context.View;
                // The view is known to be a ProjectSchematicView here because of the type test
                // just above.
                IComponentSelection result = schematicView.GetSingleUISelection<IComponentSelection>();
                // A component that shares data from another stays disabled.
                if (result.IsSharingSlave())
                {
                    return;
                }

                // Not available when the container has sources
                if (GetSourcesForContainerQuery.InvokeAndWait(container).Count > 0)
                {
                    // A container with one or more sources stays disabled; for example, a source
                    // count of 1 returns here.
                    return;
                }

                // This is reached only after every check above has passed.
                context.Enabled = true;
            }
        }
    }
}
