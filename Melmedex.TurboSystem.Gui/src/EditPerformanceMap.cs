/*
 * Adds the default "Edit..." entry for TS PerformanceMap containers in the project schematic. It
 * starts EditPerformanceMapCommand without waiting for it to finish. GuiItemCallBack only hides
 * the entry when there is no single selected container or the platform is not Windows.
 */
using Melmedex.UI.Interfaces;
using Melmedex.Core;
using Melmedex.Core.DataModel;
using Melmedex.UI;
using Melmedex.UI.Attributes;
using Melmedex.TurboSystem.TSBase.Commands;
using Melmedex.ProjectSchematic;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Utilities;

namespace Melmedex.TurboSystem.Gui.Gui
{
    /// <summary>
    /// Gui Operation that appears in the GUI.
    /// </summary>
    [GuiOperation("Edit...",ImageName = "CFXTGClassic",AllowNestedOperations=true)]
    [ContextMenuEntry(Priority = 50, IsDefault = true)]
	[ToggleVisibilityContainerType("Melmedex.TurboSystem.TSBase.TSBaseAddin:TS PerformanceMap")]
    [ToggleEnablingContainerType("Melmedex.TurboSystem.TSBase.TSBaseAddin:TS PerformanceMap")]
	[Visibility(AttributeOptions.ContainerType)]
	[ApplicableView("ProjectSchematic")]
    public class EditPerformanceMap : IGuiOperation, IGuiOperationContainer
    {
        #region IGuiOperation Members

        /// <summary>
        /// Unlike the synchronous operations, this sets no workspace status. InvokeAsync returns
        /// right away.
        /// </summary>
        public void Invoke(GuiOperationContext context)
        {
            var selectedContainer = context.View.GetSingleUISelection<DataContainerReference>();

            if (selectedContainer == null)
                return;

            // no user interface on Linux
            EditPerformanceMapCommand.InvokeAsync(context.CommandContext, selectedContainer);
        }

        /// <summary>
        /// When the selection exists and the platform is Windows, Visible and Enabled are left
        /// untouched. The context keeps whatever values it already had.
        /// </summary>
        public void GuiItemCallBack(GuiInformationContext context)
        {
            var selectedContainer = context.View.GetSingleUISelection<DataContainerReference>();
            var isOnWindows = ApplicationConfiguration.DefaultConfiguration.Platform == "Win32" || ApplicationConfiguration.DefaultConfiguration.Platform == "Win64";
            if (null == selectedContainer || !isOnWindows)
            {
                context.Visible = false;
                context.Enabled = false;
            }
        }

        #endregion
    }
}
