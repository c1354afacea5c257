/*
 * Delegate called with an IRsmQueryTransaction that returns nothing.
 */
#region


using Melmedex.Addins.Infrastructure.Solving.Interfaces;

#endregion

namespace Melmedex.Addins.Infrastructure.Solving.Queries.Helpers
{
    internal delegate void TransactionCallback(IRsmQueryTransaction transaction);
}
