using Melmedex.UI.Interfaces;
using Melmedex.Core;
using Melmedex.Core.DataModel;
using Melmedex.UI;
using Melmedex.UI.Attributes;

namespace Melmedex.TurboSystem.Gui.Gui
{
    /// <summary>
    /// Gui Operation that appears in the GUI.
    /// </summary>
    [GuiOperation("Create New")]
    [ContextMenu(Priority = 52.3f)]
    [Visibility(AttributeOptions.SingleSelection)]
    public class ClearOldSolutionDataSubmenu : IGuiOperation, IGuiOperationContainer
    {
        #region IGuiOperation Members

        /// <summary>
        /// Only holds the "Create New" menu position; invoking it does nothing.
        /// </summary>
        void IGuiOperation.Invoke(GuiOperationContext context)
        {
            //just a place holder
        }

        /// <summary>
        /// Leaves visibility and enabled state to the framework defaults.
        /// </summary>
        void IGuiOperationContainer.GuiItemCallBack(GuiInformationContext context)
        {
            //just a place holder
        }

        #endregion

    }
}
