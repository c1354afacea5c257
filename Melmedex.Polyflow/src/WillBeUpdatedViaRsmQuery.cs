using Melmedex.Core.Commands;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataSpecs;
using Melmedex.JobManager.Data;

namespace Melmedex.Polyflow
{
    /// <summary>
    /// Tells whether the Polyflow Solution component is updated through the remote solve manager,
    /// and on which queue, from its component solve settings.
    /// </summary>
    [Query("WillBeUpdatedViaRsmQuery", Namespace = "Polyflow", Exposure = ExposureLevel.Internal)]
    public class WillBeUpdatedViaRsmQuery : IQuery
    {
        /// <summary>
        /// Data Container for a Polyflow Solution component.
        /// </summary>
        [Parameter]
        public DataContainerReference Container;
        /// <summary>
        /// The queue of the remote update; null when the update is local.
        /// </summary>
        [Parameter(IsOptional = true)]
        public Output<string> RsmQueue;
        /// <summary>
        /// True when the update option is the remote solve manager.
        /// </summary>
        [Parameter(IsReturnValue = true)]
        public Output<bool> WillBeUpdatedViaRsm;

        public void Execute(IQueryContext context)
        {
            var settings = Utilities.GetComponentSolveSettingsEntity(Container, context) as ComponentSolveSettingsEntity;
            bool viaRsm = settings != null && settings.UpdateOption == JobRunMode.SchedulerRsm;
            WillBeUpdatedViaRsm.Set(viaRsm);
            if (RsmQueue != null)
            {
                RsmQueue.Set(viaRsm ? settings.ConfiguredQueue : null);
            }
        }
    }
}
