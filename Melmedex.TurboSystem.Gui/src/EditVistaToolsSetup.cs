/*
 * Adds one default "Edit..." entry with the Vista image, shared by seven container types:
 * VistaRTD, VistaCCD, VistaCCM, VistaCPD, VistaAFDMeanline, VistaAFDDesign and VistaAFDAnalysis.
 * Every type goes to the same EditVistaToolsBladeDesignCommand, started without waiting.
 * GuiItemCallBack adds only a Windows and selection check and does not tell the seven types apart.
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
    /// Gui Operations that appear in the GUI.
    /// </summary>
    [GuiOperation("Edit...",ImageName = "Vista",AllowNestedOperations=true)]
    [ContextMenuEntry(Priority = 50, IsDefault = true)]
	[ToggleVisibilityContainerType("Melmedex.TurboSystem.TSBase.TSBaseAddin:TS VistaRTD")]
    [ToggleEnablingContainerType("Melmedex.TurboSystem.TSBase.TSBaseAddin:TS VistaRTD")]
	[ToggleVisibilityContainerType("Melmedex.TurboSystem.TSBase.TSBaseAddin:TS VistaCCD")]
    [ToggleEnablingContainerType("Melmedex.TurboSystem.TSBase.TSBaseAddin:TS VistaCCD")]
	[ToggleVisibilityContainerType("Melmedex.TurboSystem.TSBase.TSBaseAddin:TS VistaCCM")]
    [ToggleEnablingContainerType("Melmedex.TurboSystem.TSBase.TSBaseAddin:TS VistaCCM")]
	[ToggleVisibilityContainerType("Melmedex.TurboSystem.TSBase.TSBaseAddin:TS VistaCPD")]
    [ToggleEnablingContainerType("Melmedex.TurboSystem.TSBase.TSBaseAddin:TS VistaCPD")]
	[ToggleVisibilityContainerType("Melmedex.TurboSystem.TSBase.TSBaseAddin:TS VistaAFDMeanline")]
    [ToggleEnablingContainerType("Melmedex.TurboSystem.TSBase.TSBaseAddin:TS VistaAFDMeanline")]
	[ToggleVisibilityContainerType("Melmedex.TurboSystem.TSBase.TSBaseAddin:TS VistaAFDDesign")]
    [ToggleEnablingContainerType("Melmedex.TurboSystem.TSBase.TSBaseAddin:TS VistaAFDDesign")]
	[ToggleVisibilityContainerType("Melmedex.TurboSystem.TSBase.TSBaseAddin:TS VistaAFDAnalysis")]
    [ToggleEnablingContainerType("Melmedex.TurboSystem.TSBase.TSBaseAddin:TS VistaAFDAnalysis")]
	[Visibility(AttributeOptions.ContainerType)]
	[ApplicableView("ProjectSchematic")]
    public class EditVistaToolsSetup : IGuiOperation, IGuiOperationContainer
    {
        #region IGuiOperation Members

        /// <summary>
        /// The selected container is passed through as is. No check of its type happens here.
        /// </summary>
        public void Invoke(GuiOperationContext context)
        {
            var selectedContainer = context.View.GetSingleUISelection<DataContainerReference>();

            if (selectedContainer == null)
                return;

            // no user interface on Linux
            EditVistaToolsBladeDesignCommand.InvokeAsync(context.CommandContext, selectedContainer);
        }

        /// <summary>
        /// On a non-Windows platform the entry is hidden and disabled for all seven types.
        /// Otherwise the context's values stay as they came in.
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
