using Melmedex.Addins.Infrastructure.Solving.Data;
using Melmedex.Addins.Infrastructure.Solving.Queries.Helpers;
using Melmedex.JobManager;

namespace Melmedex.Addins.Infrastructure.Solving.Queries
{
    /// <summary>
    /// Query to get the status of a running Solver RSM task on the client machine.
    /// </summary>
    public partial class SolverRsmTaskGetStatusQuery
    {
        /// <summary>
        /// Determine if taskId is complete.
        /// </summary>
        /// <param name="taskId">The task id.</param>
        /// <returns>true if the task is complete, false if not.</returns>
        protected override bool IsTaskComplete(string taskId)
        {
            // The overseer supplies the context and data accessor; PerformQuery only interprets
            // the fetched JobTokenInfo.
            return RsmStatusQueryTransactionOverseer.PerformJobTokenInfoQuery(taskId, PerformQuery);
        }

        private static bool PerformQuery<T>(string taskId, TransactionOverseerContext<T> context, GetTransactionData<T> getTransactionData) where T : JobTokenInfo
        {
            // get local reference to contextData to prevent thread interruption between by the check and reference.
            var contextData = (JobTokenInfo)getTransactionData();

            // Without any data the task is not considered complete.
            if (contextData == null)
            {
                return false;
            }

            // If the cluster is not configured, we assume the job is complete.
            if (string.IsNullOrEmpty(contextData.ClusterConfiguration))
            {
                return true;
            }

            // This returns false so the task stays monitored while the Solve Manager cannot be
            // reached. Only the first such task for a given configuration triggers the warning.
            if (contextData.IsClusterConfigurationAvailable == false)
            {
                // The Solve Manager is not available.  Show the Warning once for this cluster configuration and
                // report the task as not complete so that it can be monitored again when the Solve Manager becomes
                // available.
                RsmStatusQueryHelper.DialogDisplayedForTaskId(taskId, contextData.ClusterConfiguration);
                return false;
            }

            // This check comes after the availability check, so an unreachable manager is never
            // mistaken for a finished job.
            if (contextData.JobTokenParseSuccessful == false)
            {
                // If the parse was not successful, the job is finished.  Do not go to JobManager.
                return true;
            }

            JobStatus jobStatus = JobStatus.Unknown;
            try
            {
                if (RsmStatusQueryHelper.WasTaskIdResumed(taskId))
                {
                    // A resumed job must be reconnected before its monitored status is read. The
                    // id stays in the resumed cache, so this reconnect repeats on every poll until
                    // the id is purged.
                    JobManager.JobManager.Instance.ReconnectJob(taskId, DownloadOption.NewFilesOnly);
                }

                // Lock is done inside JobManager 
                jobStatus = JobManager.JobManager.Instance.GetMonitoredStatus(contextData.JobToken);
            }
            catch (Melmedex.JobManager.InvalidJobException)
            {
                // Squash Invalid Job Exception since the attempt have been made to reconnect before
            }
            catch (System.InvalidOperationException)
            {
                // Squash Invalid Operation Exception since the attempt have been made to is running on some other thread.  This could happen
                // if two Wait for Idle dialogs are up at the same time as, for example, when a reconnect call is being made.
            }
            catch (System.ArgumentException)
            {
                // Squash argument exception if various JobToken properties are null since this is wrapped around the GetMonitoredStatus.
            }

            // Any exception caught above leaves the status at Unknown, and that value is then
            // judged by IsCompleteStatus.
            return SolverRsmTask.IsCompleteStatus(jobStatus);
        }
    }
}
