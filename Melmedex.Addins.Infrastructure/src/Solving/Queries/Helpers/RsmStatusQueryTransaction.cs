/*
 * Turns a task id into a JobTokenInfo on the background delegate the base class starts in
 * BeginInvoke, by parsing it with JobToken.TryParse.
 */
using Melmedex.Addins.Infrastructure.Solving.Data;
using Melmedex.JobManager;

namespace Melmedex.Addins.Infrastructure.Solving.Queries.Helpers
{
    internal class RsmStatusQueryTransaction : BaseRsmStatusQueryTransaction<JobTokenInfo>
    {
        internal RsmStatusQueryTransaction(string taskId)
            : base(taskId)
        {
        }

        protected override JobTokenInfo DoGetData()
        {
            string clusterConfiguration;
            JobToken jobToken;
            bool isClusterConfigurationAvailable;
            // All outputs are kept even when parsing fails, so a status query can still read the
            // cluster configuration and its availability.
            bool success = JobToken.TryParse(TaskId, out jobToken, out clusterConfiguration, out isClusterConfigurationAvailable);
            return new JobTokenInfo(jobToken, clusterConfiguration, isClusterConfigurationAvailable, success);
        }

    }
}
