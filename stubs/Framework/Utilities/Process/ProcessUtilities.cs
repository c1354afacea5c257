// Host stand-in: helpers about processes: the processes a process started.
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Melmedex.Utilities.Process
{
    public static class ProcessUtilities
    {
        public delegate void Notification(int processId);
        /// <summary>The processes the process started that still run (on Linux, listed under /proc/&lt;id&gt;/task/*/children); none elsewhere.</summary>
        public static IEnumerable<System.Diagnostics.Process> EnumerateProcesses(System.Diagnostics.Process process)
        {
            string tasks = "/proc/" + process.Id + "/task";
            var ids = new List<int>();
            try
            {
                if (Directory.Exists(tasks))
                    foreach (var task in Directory.GetDirectories(tasks))
                        ids.AddRange(File.ReadAllText(Path.Combine(task, "children")).Split(new[] { ' ' }, System.StringSplitOptions.RemoveEmptyEntries).Select(int.Parse));
            }
            catch (IOException) { } // the process ended meanwhile
            foreach (int id in ids.Distinct())
            {
                System.Diagnostics.Process child = null;
                try { child = System.Diagnostics.Process.GetProcessById(id); } catch (System.ArgumentException) { }
                if (child != null) yield return child;
            }
        }
    }
}
