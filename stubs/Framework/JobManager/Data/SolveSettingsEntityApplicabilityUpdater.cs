// Host stand-in: shows or hides the members of a component solve settings entity for the update option it
// holds: the queue applies to an update sent through the RSM scheduler only.
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataSpecs;

namespace Melmedex.JobManager.Data
{
    public static class SolveSettingsEntityApplicabilityUpdater
    {
        public static void Update(IApplicabilityEvaluatorSandbox sandbox, DataReference settingsEntity, IQueryContext context)
        {
            if (!sandbox.HasEntitySpec(settingsEntity) || !sandbox.GetEntitySpec(settingsEntity).HasMember("ConfiguredQueue")) return;
            if (!JobRunMode.SchedulerRsm.Equals(context.Project.GetProperty(settingsEntity, "UpdateOption")))
                sandbox.GetEntitySpec(settingsEntity).GetMember("ConfiguredQueue").Exposure = ExposureLevel.System;
        }
    }
}
