/*
 * Query transaction identified by TaskId, with BeginInvoke and EndInvoke, flags for completion and
 * for EndInvoke having run, and its data as an object.
 */
#region

using Melmedex.Addins.Infrastructure.Solving.Queries.Helpers;

#endregion

namespace Melmedex.Addins.Infrastructure.Solving.Interfaces
{
    internal interface IRsmQueryTransaction
    {
        string TaskId { get; }

        object DataAsObject { get; }

        bool IsTransactionComplete { get; }

        bool EndInvokeCalled { get; }

        void BeginInvoke();

        void EndInvoke();
    }
}
