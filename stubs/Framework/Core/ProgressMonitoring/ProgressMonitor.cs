// Host stand-in: progress reporting, which the stand-in keeps but does not show.
namespace Melmedex.Core.ProgressMonitoring
{
    public partial interface IProgressMonitor
    {
        string Message { get; set; }
        bool IsCancelRequested { get; }
    }

    public partial class ProgressMonitor : IProgressMonitor
    {
        public string Message { get; set; }
        public bool IsCancelRequested { get; set; }
    }
}
