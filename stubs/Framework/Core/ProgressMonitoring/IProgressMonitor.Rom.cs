// Host stand-in: members part 004 calls.
namespace Melmedex.Core.ProgressMonitoring
{
    public partial interface IProgressMonitor
    {
        bool CanAbort { get; set; }
        bool CanInterrupt { get; set; }
        string TaskDetails { get; set; }
        void BeginTask(string name, double totalWork);
        void UpdateTask(double work = 1.0);
        void EndTask();
    }

    public partial class ProgressMonitor
    {
        public bool CanAbort { get; set; }
        public bool CanInterrupt { get; set; }
        public string TaskDetails { get; set; }
        public double TotalWork { get; private set; }
        public double Worked { get; private set; }
        public void BeginTask(string name, double totalWork) { Message = name; TotalWork = totalWork; Worked = 0; }
        public void UpdateTask(double work = 1.0) { Worked += work; }
        public void EndTask() { }
    }
}
