using System;
using System.Diagnostics;
using System.Globalization;

namespace Melmedex.Addins.Infrastructure.StaticHelpers
{
    /// <summary>
    /// Helper methods for terminating processes.
    /// </summary>
    public static class ProcessHelper
    {
        /// <summary>
        /// Kills all processes that are started by the given parent process.
        /// </summary>
        /// <param name="processId">The parent process Id.</param>
        /// <param name="waitForExit">true to wait for exit; false otherwise.</param>
        [System.Security.Permissions.PermissionSet(System.Security.Permissions.SecurityAction.Demand, Name="FullTrust")]
        public static void KillProcessTreeById(int processId, bool waitForExit)
        {
            ProcessStartInfo info;
            // On Unix the signal is -9, which the target cannot catch or ignore. On Windows /F
            // forces termination and /T includes processes started by the target.
            if (Environment.OSVersion.Platform == PlatformID.Unix)
            {
                info = new ProcessStartInfo(
                    @"sh", 
                    string.Format(CultureInfo.InvariantCulture, "-c \"k() {{ kill -STOP $1; for c in $(pgrep -P $1); do k $c; done; kill -9 $1; }}; k {0}\"", processId));
            }
            else
            {
                info = new ProcessStartInfo(
                    "taskkill",
                    string.Format(CultureInfo.InvariantCulture, "/F /T /PID {0}", processId));
            }
            
            info.CreateNoWindow = true;
            info.WindowStyle = ProcessWindowStyle.Hidden;
            Process process = Process.Start(info);

            // This waits for the kill or taskkill command itself to exit, not separately for the
            // target process. The command's exit code is not checked.
            if (waitForExit)
            {
                process.WaitForExit();
            }
        }
    }
}
