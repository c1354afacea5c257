/*
 * Delegate that releases an overseer context given completion and finished-data flags, returning a
 * bool.
 */
#region


#endregion

namespace Melmedex.Addins.Infrastructure.Solving.Queries.Helpers
{
    internal delegate bool ReleaseContextCallback(TransactionOverseerContextBase context, bool isComplete, bool wasFinishedData);
}
