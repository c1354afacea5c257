// Host stand-in: the host's record of the external processes add-ins start, ended when the host exits.
using System.Collections.Generic;

namespace Melmedex.Utilities.Process
{
    public class ProcessMonitor
    {
        public static ProcessMonitor Instance { get; } = new ProcessMonitor();
        public List<System.Diagnostics.Process> Processes { get; } = new List<System.Diagnostics.Process>();

        public void RegisterExternalProcess(System.Diagnostics.Process process) { lock (Processes) Processes.Add(process); }
    }
}
