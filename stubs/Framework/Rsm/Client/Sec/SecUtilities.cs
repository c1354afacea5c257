// Host stand-in: where the solver execution controller (stubs/Programs/SEC) and its python live: below the install root named by AWP_ROOT, else beside the host framework.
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
                return string.IsNullOrEmpty(root) ? Path.GetDirectoryName(new Uri(typeof(SecUtilities).Assembly.CodeBase).LocalPath) : root;
            }
        }

        private static string Format(string path, bool linuxFormat) { return linuxFormat ? path.Replace('\\', '/') : path; }

        public static string SecPath(bool linuxFormat) { return Format(Path.Combine(Root, "SEC", "SolverExecutionController", "runsec.py"), linuxFormat); }

        public static string SecInputWriterPath(bool linuxFormat) { return Format(Path.Combine(Root, "SEC", "SolverExecutionController", "secInputWriter.py"), linuxFormat); }

        public static string GetLinuxPythonExecutablePath() { return "python3"; }

        public static string GetWindowsPythonExecutablePath() { return "python.exe"; }

        public static string GetPythonExecutablePath() { return Environment.OSVersion.Platform == PlatformID.Unix ? GetLinuxPythonExecutablePath() : GetWindowsPythonExecutablePath(); }

        public static string GetExpandedPythonExecutablePath() { return Environment.ExpandEnvironmentVariables(GetPythonExecutablePath()); }

        public static string GetPythonFlags() { return "-u "; }

        /// <summary>Asks a running controller to stop by leaving the interrupt file in its working directory.</summary>
        public static void InvokeInterrupt(string workingDirectory) { File.WriteAllText(Path.Combine(workingDirectory, InterruptFileName), "interrupt"); }
    }
}
