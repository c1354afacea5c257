using System;

namespace Melmedex.Addins.Infrastructure.Solving.Queries.Helpers
{
    /// <summary>
    /// This class is used to do some metadata management of a transaction.
    /// It will give clients of this class an interface and then get the 
    /// best data from it.
    /// </summary>
    internal class TransactionOverseerContext<T> : TransactionOverseerContextBase
    {
        /// <summary>
        /// Typed view of the same transaction the base class holds, used to read data.
        /// </summary>
        private readonly BaseRsmStatusQueryTransaction<T> queryTransaction;
        private readonly GetBestAvailableData<T> getBestAvailableData;

        /// <summary>
        /// Initializes a new instance of the <see cref="TransactionOverseerContext{T}"/> class.
        /// </summary>
        /// <param name="taskId">The task id.</param>
        /// <param name="queryTransaction">The query transaction.</param>
        /// <param name="releaseContextCallback">The release callback.</param>
        /// <param name="getBestAvailableData">Gets the best available data.</param>
        internal TransactionOverseerContext(string taskId, 
                                            BaseRsmStatusQueryTransaction<T> queryTransaction,
                                            ReleaseContextCallback releaseContextCallback, 
                                            GetBestAvailableData<T> getBestAvailableData)
            : base(taskId, queryTransaction, releaseContextCallback)
        {
            // Redundant after the base constructor's check, but fails with this class's parameter
            // name.
            if (queryTransaction == null) { throw new ArgumentNullException("queryTransaction");}
            if (getBestAvailableData == null) { throw new ArgumentNullException("getBestAvailableData");}
            this.queryTransaction = queryTransaction;
            this.getBestAvailableData = getBestAvailableData;
        }

        /// <summary>
        /// Gets the most complete data.
        /// </summary>
        /// <returns></returns>
        internal T GetData()
        {
            bool ignore;
            return GetData(out ignore);
        }

        /// <summary>
        /// Gets the data.
        /// </summary>
        /// <param name="finished">The finished.</param>
        /// <returns></returns>
        internal virtual T GetData(out bool finished) {
            // Data goes through the overseer, so an incomplete transaction can return another
            // transaction's cached result.
            return getBestAvailableData(this, queryTransaction, out finished);
        }
    }
}
