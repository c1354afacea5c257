// Host stand-in: the progress bar of the GUI; nothing is shown.
using Melmedex.Core.ProgressMonitoring;

namespace Melmedex.UI
{
    public class ProgressMonitor : Melmedex.Core.ProgressMonitoring.ProgressMonitor
    {
    }
}
