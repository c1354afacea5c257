// Host stand-in: the states of a job the job manager monitors.
namespace Melmedex.JobManager
{
    public enum JobStatus
    {
        Unknown,
        Queued,
        Running,
        Finished,
        Failed,
        Cancelled
    }
}
