/*
 * Supplies an overseer context for a task id whose query is never run: the base gets a placeholder
 * transaction, and both reading data here and the placeholder's data step throw
 * NotSupportedException.
 */
namespace Melmedex.Addins.Infrastructure.Solving.Queries.Helpers
{
    internal class NonActivatedTransactionContext<T> : TransactionOverseerContext<T>
    {
        internal NonActivatedTransactionContext(string taskId, ReleaseContextCallback releaseContextCallback, GetBestAvailableData<T> getBestAvailableData)
            : base(taskId, new DummyRsmStatusQueryTransaction<T>(taskId), releaseContextCallback, getBestAvailableData)
        {
        }

        internal override T GetData(out bool finished)
        {
            throw new System.NotSupportedException();
        }

        private class DummyRsmStatusQueryTransaction<TTransaction> : BaseRsmStatusQueryTransaction<TTransaction>
        {
            internal DummyRsmStatusQueryTransaction(string taskId)
                : base(taskId)
            {
            }

            /// <summary>
            /// If this transaction were begun, this exception would surface from EndInvoke, since
            /// the base runs DoGetData through an asynchronous delegate.
            /// </summary>
            protected override TTransaction DoGetData()
            {
                throw new System.NotSupportedException();
            }
        }
    }
}
