using System;
using Melmedex.Addins.Infrastructure.Solving.Data;
using Melmedex.Addins.Infrastructure.Solving.SolverTaskObjects;
using Melmedex.Addins.Infrastructure.Solving.Interfaces;
using Melmedex.Core.Commands;

namespace Melmedex.Addins.Infrastructure.Interfaces
{
    /// <summary>
    /// Indicates that the object can be solved by an ActionSolveTask
    /// </summary>
    public interface ISolvableDataObject : IDataModelObject, ISolverErrorProvider
    {
        /// <summary>
        /// Reconnect to a previously performed solver task.
        /// </summary>
        /// <param name="task">The task to reconnect to.</param>
        /// <param name="interruptStatus">CommandCancellationStatus object that will be returned as part of ReconnectResults</param>
        /// <returns>Object that describes how the reconnection went.</returns>
        ReconnectResults OnTaskReconnect(SolverTask task, CommandCancellationStatus interruptStatus);

        /// <summary>
        /// Called in cases where the addin won't get a chance to cleanly cancel the task i.e., when saving the project while solving.
        /// </summary>
        /// <param name="context">cancelation context</param>
        /// <param name="task">The task responsible for running a solver.</param>
        void OnTaskAbandoned(IFullContext context, SolverTask task);

        /// <summary>
        /// Called when a running task is aborted.  Process kill or other.
        /// </summary>
        /// <remarks>
        /// Not called in the main thread, so it can return quickly.  With a protected context.
        /// </remarks>
        /// <param name="context">The protected context to communicate between the main thread and the cancelation thread.</param>
        /// <param name="task">The task responsible for running a solver.</param>
        /// <param name="activeWorkingDirectory">The sandbox for the task being queried</param>
        void OnTaskAborted(IProtectedContext context, SolverTask task, IOwnWorkingDirectory activeWorkingDirectory);

        /// <summary>
        /// Called when a running task is interrupted.  Something not quite so drastic as killing the process.
        /// </summary>
        /// <param name="context">The protected context to communicate between the main thread and the cancelation thread.</param>
        /// <param name="task">The task responsible for running a solver.</param>
        /// <param name="activeWorkingDirectory">The sandbox for the task being queried</param>
        void OnTaskInterrupted(IProtectedContext context, SolverTask task, IOwnWorkingDirectory activeWorkingDirectory);

        /// <summary>
        /// Called when an event occurs.  The most common case is solver progress which is triggered by polling.
        /// </summary>
        /// <remarks>
        /// Can be called in main thread or from a BackgroundWorker.
        /// </remarks>
        /// <param name="eventArgs">Details of the event.</param>
        /// <param name="task">The task responsible for running a solver.</param>
        void OnTaskProgress(EventArgs eventArgs, SolverTask task);

        /// <summary>
        /// Called when the task is completed and responsible for
        /// updating the state of the object.
        /// </summary>
        /// <param name="task">The task responsible for running a solver</param>
        /// <param name="interruptStatus">Provide the cancellation status to the object that called the task.</param>
        void OnSuccessfulUpdate(SolverTask task, CommandCancellationStatus interruptStatus);

        /// <summary>
        /// Callback for when a reconnect operation is not possible.
        /// </summary>
        void ThrowCannotReconnectException();

        /// <summary>
        /// Callback for when the solver is busy.
        /// </summary>
        void ThrowApplicationBusyException();
    }
}
