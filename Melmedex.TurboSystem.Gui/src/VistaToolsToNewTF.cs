/*
 * Registers the "Throughflow (BladeEditor)" Create New entry in the project schematic context
 * menu; all its behaviour, visibility and command call are inherited from VistaToolsToNewTFBase.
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
    [GuiOperation("Throughflow (BladeEditor)", ImageName = "vistatf", AllowNestedOperations = true)]
    [ContextMenuEntry(MenuLocationString = "Create New", Priority = 2.71F)]
    [Visibility(AttributeOptions.Gui | AttributeOptions.NewProject | AttributeOptions.OpenProject)]
    [ApplicableView("ProjectSchematic")]
    public class VistaToolsToNewTF : VistaToolsToNewTFBase
    {
        /// <summary>
        /// False is what the base passes to CreateTFFromVistaToolsCommand. The sibling
        /// VistaToolsToNewTFBG passes true and sits at menu priority 2.7, against 2.71 here, with
        /// the same container rules.
        /// </summary>
        internal override bool useBladegen => false;
    };
};
