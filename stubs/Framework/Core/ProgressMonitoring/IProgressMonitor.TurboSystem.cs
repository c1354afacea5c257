// Host stand-in: members part 005 calls.
namespace Melmedex.Core.ProgressMonitoring
{
    public partial interface IProgressMonitor
    {
        string TaskStatus { get; set; }
    }

    public partial class ProgressMonitor
    {
        public string TaskStatus { get; set; }
    }
}
