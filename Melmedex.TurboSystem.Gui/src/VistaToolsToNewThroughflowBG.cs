/*
 * Registers the "Throughflow (BladeGen)" Create New entry for Vista containers, reusing
 * VistaToolsToNewThroughflowBase for visibility and command execution.
 */
#region using

using Melmedex.Core.Commands;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.Locale;
using Melmedex.Core.ProgressMonitoring;
using Melmedex.ProjectSchematic.Queries;
using Melmedex.ProjectSchematic.View;
using Melmedex.TurboSystem.TSBase.Commands;
using Melmedex.UI;
using Melmedex.UI.Attributes;
using Melmedex.UI.Interfaces;
using Melmedex.UI.Views;
using Melmedex.Utilities;

using GuiOperationContext = Melmedex.UI.GuiOperationContext;
using GuiInformationContext = Melmedex.UI.GuiInformationContext;

#endregion

namespace Melmedex.TurboSystem.Gui.Gui
{
    [GuiOperation("Throughflow (BladeGen)", ImageName = "vistatf", AllowNestedOperations = true)]
    [ContextMenuEntry(MenuLocationString = "Create New", Priority = 2.51F)]
    [Visibility(AttributeOptions.Gui | AttributeOptions.NewProject | AttributeOptions.OpenProject)]
    [ApplicableView("ProjectSchematic")]
    public class VistaToolsToNewThroughflowBG : VistaToolsToNewThroughflowBase
    {
        /// <summary>
        /// True is passed to CreateThroughflowFromVistaToolsCommand. VistaToolsToNewTFBG uses the
        /// same label, but it appears only for TS VistaCCD, while this one appears for TS VistaCPD
        /// and TS VistaRTD.
        /// </summary>
        internal override bool useBladegen => true;
    };
}
