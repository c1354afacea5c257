// Host stand-in: members part 003 calls.
namespace Melmedex.Core.ProgressMonitoring
{
    public partial interface IProgressMonitor
    {
        void UpdateTask(double work, string details);
    }

    public partial class ProgressMonitor
    {
        public void UpdateTask(double work, string details)
        {
            UpdateTask(work);
            if (details != null) TaskDetails = details;
        }
    }
}
