// Host stand-in: shows or hides the members of a component solve settings entity for the update option it
// holds; the stand-in's settings entities show all their members, so nothing changes.
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;

namespace Melmedex.JobManager.Data
{
    public static class SolveSettingsEntityApplicabilityUpdater
    {
        public static void Update(IApplicabilityEvaluatorSandbox sandbox, DataReference settingsEntity, IQueryContext context) { }
    }
}
