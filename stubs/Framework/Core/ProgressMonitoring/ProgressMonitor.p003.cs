// Host stand-in: members part 003 calls.
namespace Melmedex.Core.ProgressMonitoring
{
    public partial class ProgressMonitor
    {
        public bool CanInterrupt { get; set; }
        public bool CanAbort { get; set; }
        public string TaskName { get; private set; }
        public double TotalWork { get; private set; }

        public void BeginTask(string name, double totalWork)
        {
            TaskName = name;
            TotalWork = totalWork;
        }
    }
}
