// Host stand-in: the project's settings for updating design points; the stand-in updates them here, one core each.
using Melmedex.Core.Commands;

namespace Melmedex.JobManager.Data
{
    public static class DesignPointSolveSettingsEntity
    {
        public static int GetNumberOfCores(IQueryContext context) { return 1; }
    }
}
