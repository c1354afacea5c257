// Host stand-in: helpers about processes: a process and the processes it started.
using System.Collections.Generic;

namespace Melmedex.Utilities.Process
{
    public static class ProcessUtilities
    {
        public delegate void Notification(int processId);
        public static IEnumerable<System.Diagnostics.Process> EnumerateProcesses(System.Diagnostics.Process process) { yield return process; }
    }
}
