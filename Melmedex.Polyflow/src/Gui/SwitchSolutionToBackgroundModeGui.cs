/*
 * Supplies the Polyflow-specific parts of the switch-to-background GUI operation. These are the
 * container key, a lookup of the selected Polyflow solution container in a view, and a command
 * call for a given container reference. The attributes place it in the context menu at priority
 * 50.21 as a nestable operation.
 */
using Melmedex.Addins.Infrastructure.Solving.Gui;

using Melmedex.Core.Commands;
using Melmedex.Core.DataModel.ProjectSystem;

using Melmedex.Polyflow.Commands;

using Melmedex.UI.Attributes;
using Melmedex.UI.Views;

using Melmedex.Addins.Infrastructure.StaticHelpers;

namespace Melmedex.Polyflow.Gui
{
    /// <summary>
    /// GUI operation class for switching the active Polyflow Solution of a Workbench project to background mode
    /// </summary>
    [GuiOperation("Switch Active Solution to Background", ImageName = "Polyflow", AllowNestedOperations = true, IsNestableOperation = true)]
    [ContextMenuEntry(Priority = 50.21f)]
    [Visibility(AttributeOptions.ContextItem)]
    public sealed class SwitchSolutionToBackgroundModeGui : SwitchSolutionToBackgroundModeGuiBase
    {
        #region implemented abstract members of SwitchSolutionToBackgroundModeGuiBase
        /// <inheritdoc/>
        protected override ContainerKey ContainerKey
        {
            get
            {
                return Addin.polyflowResContainerKey;
            }
        }

        /// <inheritdoc/>
        protected override DataContainerReference GetDataContainerReference(View view, IReadDataModel project)
        {
            // The lookup uses the Polyflow solution container type string, not the container key.
            return UIHelpers.GetSelectedContainerByEntityType(view, project, "Melmedex.Polyflow.Addin:PolyflowSolution");
        }

        /// <inheritdoc/>
        protected override void InvokeCommand(IProtectedContext context, DataContainerReference dataContainerRef)
        {
            // InvokeAndWait makes this call synchronous, so the method returns only after the
            // switch command has finished.
            SwitchSolutionToBackgroundModeCommand.InvokeAndWait(context, dataContainerRef);
        }
        #endregion
    }
}
