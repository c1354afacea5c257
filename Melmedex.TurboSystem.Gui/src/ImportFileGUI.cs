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
    /// Imports external files.
    /// </summary>
    [GuiOperation("Import File")]
    [Menu(Priority = 80f)]
    [Visibility(AttributeOptions.IsMenuSelected | AttributeOptions.IsHiddenFromGUI | AttributeOptions.IsToolbarSelected)]
    [ApplicableView("Files")]
    public class ImportFileGUI : IGuiOperationContainer
    {
        /// <summary>
        /// Handles the GUI callback and checks if the operation is available in the GUI.
        /// </summary>
        /// <param name="context"></param>
        public void GuiItemCallBack(GuiInformationContext context)
        {
            // This always shows and enables the menu entry in the Files view; the actual import
            // happens in the context-menu action.
            context.Enabled = context.Visible = true;
        }
    }
}
