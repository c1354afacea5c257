// Host stand-in: the job manager's event data about a job.
namespace Melmedex.JobManager
{
    public class JobStatusEventArgs : System.EventArgs
    {
        public JobStatusEventArgs(JobToken jobToken, JobStatus status, params string[] specialTags) { JobToken = jobToken; JobStatus = status; SpecialTags = specialTags; }
        public JobToken JobToken { get; private set; }
        public JobStatus JobStatus { get; private set; }
        public System.Collections.Generic.IList<string> SpecialTags { get; private set; }
    }
}
