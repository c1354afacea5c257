/*
 * Delegate that returns T from a context and a transaction, setting an out finished flag.
 */
#region


#endregion

namespace Melmedex.Addins.Infrastructure.Solving.Queries.Helpers
{
    internal delegate T GetBestAvailableData<T>(TransactionOverseerContext<T> currentTransactionContext,
        BaseRsmStatusQueryTransaction<T> queryTransaction, out bool finished);
}
