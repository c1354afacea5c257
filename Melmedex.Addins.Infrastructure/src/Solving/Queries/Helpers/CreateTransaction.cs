/*
 * Generic delegate that builds a BaseRsmStatusQueryTransaction<T> for a task id.
 */
#region


#endregion

namespace Melmedex.Addins.Infrastructure.Solving.Queries.Helpers
{
    internal delegate BaseRsmStatusQueryTransaction<T> CreateTransaction<T>(string taskId);
}
