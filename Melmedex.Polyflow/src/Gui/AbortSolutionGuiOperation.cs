/*
 * Adapts the shared abort-solver-task GUI operation to Polyflow solutions by supplying the
 * container key and the container type string that the base class works with. The attributes make
 * it a nestable context-menu entry for context items, placed at the priority the base class
 * recommends.
 */
using Melmedex.Addins.Infrastructure.Solving.Gui;

using Melmedex.Core.DataModel.ProjectSystem;

using Melmedex.UI.Attributes;

namespace Melmedex.Polyflow.Gui
{
    /// <summary>
    /// GUI operation class for aborting update of a Polyflow Solution using a solver.
    /// </summary>
    [GuiOperation("Abort Update", ImageName = "Polyflow", AllowNestedOperations = true, IsNestableOperation = true)]
    [ContextMenuEntry(Priority = AbortSolverTaskGuiOperationBase.RecommendedContextMenuPriority)]
    [Visibility(AttributeOptions.ContextItem)]
    public class AbortSolutionGuiOperation : AbortSolverTaskGuiOperationBase
    {
        #region implemented abstract members of AbortSolverTaskGuiOperationBase
        /// <inheritdoc/>
        protected override ContainerKey ContainerKey
        {
            get
            {
                return Addin.polyflowResContainerKey;
            }
        }

        /// <inheritdoc/>
        protected override string ContainerType
        {
            get
            {
                // This is the same Polyflow solution container type string that the filter
                // evaluator and the background-mode operation use to find entities and selected
                // containers.
                return "Melmedex.Polyflow.Addin:PolyflowSolution";
            }
        }
        #endregion
    }
}
