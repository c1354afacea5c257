// Host stand-in: members part 003 calls.
namespace Melmedex.Core.ProgressMonitoring
{
    public partial interface IProgressMonitor
    {
        bool CanInterrupt { get; set; }
        bool CanAbort { get; set; }
        void BeginTask(string name, double totalWork);
    }
}
