using System;
using Melmedex.Addins.Infrastructure.Solving.Interfaces;

namespace Melmedex.Addins.Infrastructure.Solving.Queries.Helpers
{
    /// <summary>
    /// This class effectively manages one query attempt.  It abstractly represents
    /// the notion of starting a query on RSM and handles management of the more complex
    /// nature of the RSM queries.  In a way this is the RAII component of the state management
    /// for the RSM query of job data.
    /// </summary>
    internal abstract class TransactionOverseerContextBase
    {
        /// <summary>
        /// Every context, including a non-activated one, must return to the overseer through this
        /// callback exactly once.
        /// </summary>
        private readonly ReleaseContextCallback releaseCallback;
        private readonly IRsmQueryTransaction transaction;
        private readonly string taskId;
        private bool released;

        /// <summary>
        /// Initializes a new instance of the <see cref="TransactionOverseerContextBase"/> class.
        /// </summary>
        /// <param name="taskId">The task id.</param>
        /// <param name="transaction">The transaction.</param>
        /// <param name="releaseCallback">The release callback.</param>
        protected TransactionOverseerContextBase(string taskId, 
                                                 IRsmQueryTransaction transaction,
                                                 ReleaseContextCallback releaseCallback)
        {
            if (releaseCallback == null) { throw new ArgumentNullException("releaseCallback"); }
            // Even a non-activated context must pass a non-null transaction here.
            if (transaction == null) { throw new ArgumentNullException("transaction"); }
            // An empty id is rejected the same way as null.
            if (string.IsNullOrEmpty(taskId)) { throw new ArgumentNullException("taskId"); }
            this.taskId = taskId;
            this.transaction = transaction;
            this.releaseCallback = releaseCallback;
        }

        /// <summary>
        /// Gets the task id.
        /// </summary>
        /// <value>The task id.</value>
        internal string TaskId { get { return taskId; } }

        /// <summary>
        /// Determines whether [is transaction complete].
        /// </summary>
        /// <returns>
        ///       <c>true</c> if [is transaction complete]; otherwise, <c>false</c>.
        /// </returns>
        internal bool IsTransactionComplete { get { return transaction.IsTransactionComplete; } }

        /// <summary>
        /// Tells the context that it is no longer needed and releases it with the overseer.
        /// </summary>
        internal bool ReleaseContext(bool isComplete, bool wasFinishedData) {
            // A second release would remove the transaction from the overseer's lists twice, so it
            // is refused before the callback runs.
            if (released) {
                throw new InvalidOperationException(
                    "ReleaseContext has already been called and it can only be called once");
            }

            // Marked before the callback so a throwing callback still counts as released.
            released = true;
            return releaseCallback(this, isComplete, wasFinishedData);
        }
    }
}
