/*
 * Delegate that takes a task id, a context and a data getter, and returns a bool.
 */
#region


#endregion

namespace Melmedex.Addins.Infrastructure.Solving.Queries.Helpers
{
    internal delegate bool InvokeQuery<T>(string taskId, TransactionOverseerContext<T> context,
        GetTransactionData<T> getTransactionData);
}
