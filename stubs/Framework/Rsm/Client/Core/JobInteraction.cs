// Host stand-in: the interaction with one remote job; the stand-in manager knows no jobs.
namespace Melmedex.Rsm.Client.Core
{
    public class JobInteraction
    {
        public JobInteraction(string jobId) { JobId = jobId; }
        public string JobId { get; private set; }
        public JobInteractionStatus QueryStatusAndWait() { return new JobInteractionStatus(false, true); }
        public void AbortAsync() { }
        public void InterruptAsync() { }
    }
}
