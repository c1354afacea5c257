using Melmedex.Addins.Infrastructure.Solving.Data;

namespace Melmedex.Addins.Infrastructure.Solving.Gui
{
    /// <summary>
    /// GUI operation that will abort solution task from background running.
    /// </summary>
    public abstract class AbortSolverTaskGuiOperationBase : StopSolverTaskGuiOperationBase
    {
        /// <summary>
        /// The recommended multi-select context menu priority for subclasses to use based on <see cref="StopSolverTaskGuiOperationBase.RecommendedBaseContextMenuPriority"/>.
        /// <para>Sub-classing implementations should add a priority offset to the base priority in order to exactly match.</para>
        /// </summary>
        public const float RecommendedContextMenuPriority = 50.24f;

        /// <summary>
        /// Priority offset that subclasses should use to match <see cref="AbortSolverTaskGuiOperationBase.RecommendedContextMenuPriority"/>
        /// to it's <see cref="StopSolverTaskGuiOperationBase.RecommendedBaseContextMenuPriority"/>.
        /// </summary>
        public const float RecommendedPriorityOffsetFromBase = 0.02f;

        /// <summary>
        /// Determines if the operation is enabled for the specified solver task.
        /// </summary>
        /// <param name="solverTask"></param>
        /// <returns></returns>
        protected override bool AllowOperation(SolverTask solverTask)
        {
            // Abort and Interrupt share the base flow and differ only in the state check and the
            // cancellation status passed here.
            return solverTask.IsInAValidStateToAbort;
        }

        /// <summary>
        /// Method to be invoked for update.
        /// </summary>
        /// <param name="solverTask"></param>
        protected override void InvokeOperation(SolverTask solverTask)
        {
            // This uses the ambient command context rather than one passed in, so it must run
            // inside an active command.
            solverTask.StopBackground(Core.Commands.CurrentContext.AsCommandContext,
                Melmedex.Core.Commands.CommandCancellationStatus.Aborted);
        }
    }
}
