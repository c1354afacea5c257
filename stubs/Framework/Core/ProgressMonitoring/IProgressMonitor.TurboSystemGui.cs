// Host stand-in: members part 006 calls.
namespace Melmedex.Core.ProgressMonitoring
{
    public partial interface IProgressMonitor
    {
        bool PropagateTaskStatus { get; set; }
    }

    public partial class ProgressMonitor
    {
        public bool PropagateTaskStatus { get; set; }
    }
}
