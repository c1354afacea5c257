// Host stand-in: the job manager of remote solves. No remote solve manager is configured, so it knows no jobs.
using System;

namespace Melmedex.JobManager
{
    public class JobManager
    {
        private static readonly JobManager instance = new JobManager();
        public static JobManager Instance { get { return instance; } }

        public event EventHandler<JobStatusEventArgs> JobCompleted;
        public event EventHandler<JobStatusEventArgs> JobDownloadCompleted;

        public JobStatus GetMonitoredStatus(JobToken jobToken) { throw new InvalidJobException("Unknown job: " + jobToken); }
        public void ReconnectJob(string taskId, DownloadOption downloadOption) { throw new InvalidJobException("Unknown job: " + taskId); }
        public bool InquireJob(JobToken jobToken, string specialTag) { return false; }
    }
}
