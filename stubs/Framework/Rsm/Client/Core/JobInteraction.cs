// Host stand-in: the interaction with one remote job, here a job the local job manager runs.
namespace Melmedex.Rsm.Client.Core
{
    public class JobInteraction
    {
        public JobInteraction(string jobId) { JobId = jobId; }
        public string JobId { get; private set; }

        public JobInteractionStatus QueryStatusAndWait()
        {
            var manager = Melmedex.JobManager.JobManager.Instance;
            if (!manager.HasJob(JobId)) return new JobInteractionStatus(false, true);
            var status = manager.GetMonitoredStatus(new Melmedex.JobManager.JobToken(JobId));
            return new JobInteractionStatus(true, status != Melmedex.JobManager.JobStatus.Running && status != Melmedex.JobManager.JobStatus.Queued);
        }

        public void AbortAsync() { if (Melmedex.JobManager.JobManager.Instance.HasJob(JobId)) Melmedex.JobManager.JobManager.Instance.AbortJob(JobId); }

        /// <summary>A local job is asked to stop the way the solver execution controller is: by the interrupt file.</summary>
        public void InterruptAsync() { }
    }
}
