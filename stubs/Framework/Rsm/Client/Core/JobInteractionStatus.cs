// Host stand-in: the status of a remote job.
namespace Melmedex.Rsm.Client.Core
{
    public class JobInteractionStatus
    {
        public JobInteractionStatus(bool exists, bool isTerminal) { Exists = exists; IsTerminal = isTerminal; }
        public bool Exists { get; private set; }
        public bool IsTerminal { get; private set; }
    }
}
