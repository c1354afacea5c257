// Host stand-in: where the solver execution controller and its python live (below the install root named by AWP_ROOT, else beside the host).
using System;
using System.IO;

namespace Melmedex.Rsm.Client.Sec
{
    public static class SecUtilities
    {
        public const string InterruptFileName = "sec.interrupt";

        private static string Root
        {
            get
            {
                string root = Environment.GetEnvironmentVariable("AWP_ROOT");
                return string.IsNullOrEmpty(root) ? AppDomain.CurrentDomain.BaseDirectory : root;
            }
        }

        private static string Format(string path, bool linuxFormat) { return linuxFormat ? path.Replace('\\', '/') : path; }

        public static string SecPath(bool linuxFormat) { return Format(Path.Combine(Root, "sec", "secsolver.py"), linuxFormat); }

        public static string SecInputWriterPath(bool linuxFormat) { return Format(Path.Combine(Root, "sec", "secinputwriter.py"), linuxFormat); }

        public static string GetLinuxPythonExecutablePath() { return "python3"; }

        public static string GetWindowsPythonExecutablePath() { return "python.exe"; }

        public static string GetPythonExecutablePath() { return Environment.OSVersion.Platform == PlatformID.Unix ? GetLinuxPythonExecutablePath() : GetWindowsPythonExecutablePath(); }

        public static string GetExpandedPythonExecutablePath() { return Environment.ExpandEnvironmentVariables(GetPythonExecutablePath()); }

        public static string GetPythonFlags() { return "-u "; }

        /// <summary>Asks a running controller to stop by leaving the interrupt file in its working directory.</summary>
        public static void InvokeInterrupt(string workingDirectory) { File.WriteAllText(Path.Combine(workingDirectory, InterruptFileName), "interrupt"); }
    }
}
