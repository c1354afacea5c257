// Host stand-in: how design points are updated; the stand-in updates them in the foreground.
using Melmedex.Core.Commands;

namespace Melmedex.JobManager.Data
{
    public static class GetDesignPointUpdateMethod
    {
        public static bool IsForeground(IQueryContext context) { return true; }
    }
}
