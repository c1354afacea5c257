// Host stand-in: the remote solve manager's hosts and queues; none are configured.
using System.Collections.Generic;

namespace Melmedex.JobManager
{
    public static class SolveManagerUtilities
    {
        public static IEnumerable<string> GetSolveManagerHostsFromLocalRSM(bool includeLocal) { return includeLocal ? new[] { "localhost" } : new string[0]; }
        public static IEnumerable<string> GetRsmQueueNames() { return new string[0]; }
    }
}
