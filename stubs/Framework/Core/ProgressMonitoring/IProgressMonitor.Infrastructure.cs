// Host stand-in: members part 001 calls.
namespace Melmedex.Core.ProgressMonitoring
{
    public partial interface IProgressMonitor : System.IDisposable
    {
        void BeginTask(string name, int totalWork, object data);
        void EndTask(object data);
    }

    public partial class ProgressMonitor
    {
        public void BeginTask(string name, int totalWork, object data) { Message = name; }
        public void EndTask(object data) { }
        public void Dispose() { }
    }
}
