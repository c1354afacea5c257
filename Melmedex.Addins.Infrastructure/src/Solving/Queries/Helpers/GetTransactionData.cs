/*
 * Parameterless generic delegate that returns a value of type T.
 */
#region


#endregion

namespace Melmedex.Addins.Infrastructure.Solving.Queries.Helpers
{
    internal delegate T GetTransactionData<T>();
}
