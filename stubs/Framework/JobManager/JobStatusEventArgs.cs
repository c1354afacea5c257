// Host stand-in: the job manager's event data about a job.
namespace Melmedex.JobManager
{
    public class JobStatusEventArgs : System.EventArgs
    {
        public JobStatusEventArgs(JobToken jobToken, JobStatus status) { JobToken = jobToken; Status = status; }
        public JobToken JobToken { get; private set; }
        public JobStatus Status { get; private set; }
    }
}
