using Melmedex.Addins.Infrastructure.Solving.Data;

namespace Melmedex.Addins.Infrastructure.Solving.Gui
{
    /// <summary>
    /// GUI operation that will interrupt solution task from background running.
    /// </summary>
    public abstract class InterruptSolverTaskGuiOperationBase : StopSolverTaskGuiOperationBase
    {
        /// <summary>
        /// The recommended multi-select context menu priority for subclasses to use based on <see cref="StopSolverTaskGuiOperationBase.RecommendedBaseContextMenuPriority"/>.
        /// <para>Sub-classing implementations should add a priority offset to the base priority in order to exactly match.</para>
        /// </summary>
        public const float RecommendedContextMenuPriority = 50.23f;

        /// <summary>
        /// Priority offset that subclasses should use to match <see cref="InterruptSolverTaskGuiOperationBase.RecommendedContextMenuPriority"/>
        /// to it's <see cref="StopSolverTaskGuiOperationBase.RecommendedBaseContextMenuPriority"/>.
        /// </summary>
        public const float RecommendedPriorityOffsetFromBase = 0.01f;

        /// <summary>
        /// Determines if the operation is enabled for the specified solver task.
        /// </summary>
        /// <param name="solverTask"></param>
        /// <returns></returns>
        protected override bool AllowOperation(SolverTask solverTask)
        {
            // Interrupt has its own validity check, separate from abort, so a task may allow one
            // and not the other.
            return solverTask.IsInAValidStateToInterrupt;
        }

        /// <summary>
        /// Method to be invoked for update.
        /// </summary>
        /// <param name="solverTask"></param>
        protected override void InvokeOperation(SolverTask solverTask)
        {
            // The Interrupted status is what separates this from abort; both stop the background
            // run through the same call.
            solverTask.StopBackground(Core.Commands.CurrentContext.AsCommandContext,
                Melmedex.Core.Commands.CommandCancellationStatus.Interrupted);
        }
    }
}
