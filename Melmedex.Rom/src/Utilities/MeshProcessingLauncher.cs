using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;

using Melmedex.Core.Commands;
using Melmedex.Core.Locale;

namespace Melmedex.Rom.Utilities
{

    /// <summary>
    /// Single-use, so create a new launcher for each mesh and dispose it afterwards.
    /// </summary>
    public class MeshProcessingLauncher : IDisposable
    {
        /// <summary>
        /// Runs Rom.MeshProcessing.exe from the add-in's bin folder on one input and one output
        /// mesh. Run starts the process with both output streams redirected and reports progress as
        /// a task of size 1. It waits for the process to exit, and host cancellation kills the
        /// process along the way. Failures are reported in order of priority: user interruption
        /// first, then a wait exception, then a non-zero exit code with standard output as the
        /// message. Dispose releases the process and clears it.
        /// </summary>
        public MeshProcessingLauncher(IFullContext context, string inputMesh, string outputMesh)
        {
            _context = context;
            _inputMesh = inputMesh;
            _outputMesh = outputMesh;
        }

        public void Run()
        {
            // Once started, _process stays set until Dispose runs, so a second Run on the same
            // instance is rejected.
            if (_process != null)
                throw new InvalidOperationException("ProcessLauncher cannot handle multiple executions.");

            var taskDesc = Message.Format("Processing ROM mesh...");
            _context.ProgressMonitor.BeginTask(taskDesc, 1d);

            _process = new Process
            {
                StartInfo = {
                    UseShellExecute = false,
                    CreateNoWindow = true,
                    RedirectStandardError = true,
                    RedirectStandardOutput = true,
                    FileName = GetMeshProcessingExecutablePath(),
                    Arguments = $@"""{_inputMesh}"" ""{_outputMesh}"""
                }
            };

            // Subscribed before Start, so a cancellation that arrives during the run can kill the
            // process.
            _context.CommandCancellationStatusChanged += OnCancellationStatusChanged;

            _process.Start();

            var standardOutputTask = _process.StandardOutput.ReadToEndAsync();
            var standardErrorTask = _process.StandardError.ReadToEndAsync();

            Exception exception = null;
            try
            {
                // Standard output and standard error are drained while the process runs, so the
                // pipe buffers cannot fill up while the process waits.
                _process.WaitForExit();
                _context.ProgressMonitor.UpdateTask(1);
            }
            catch (Exception e)
            {
                exception = e;
            }
            finally
            {
                _context.ProgressMonitor.EndTask();
            }

            // Interruption is checked first, so a process killed by the user is reported as
            // interrupted rather than as a failed mesh.
            if (_interrupted)
                throw new CommandFailedException(Message.Format("Operation interrupted by the user."));

            if (exception != null)
                throw new UserReadableFailureException(Message.Format("Failed to process a mesh file: {0}", exception.Message), exception);

            // A non-zero exit reports the captured standard output, not standard error; .Result
            // waits until the whole stream has been read.
            if (_process.ExitCode != 0)
                throw new UserReadableFailureException(Message.Format("Failed to process a mesh file: {0}", standardOutputTask.Result), exception);
        }

        private void OnCancellationStatusChanged(object sender, CommandCancellationStatusChangedEventArgs e)
        {
            switch (e.Status)
            {
                case CommandCancellationStatus.Cancelled:
                case CommandCancellationStatus.Interrupted:
                    _interrupted = true;
                    // Killing the process ends WaitForExit in Run, which then sees _interrupted
                    // and raises the interruption.
                    _process?.Kill();
                    break;
                case CommandCancellationStatus.Cancelling:
                case CommandCancellationStatus.NotApplicable:
                    break;
                default:
                    // Any status value not handled above is treated as out of range.
                    throw new ArgumentOutOfRangeException();
            }
        }

        public void Dispose()
        {
            _process?.Dispose();
            _process = null;
        }

        private static string GetMeshProcessingExecutablePath()
        {
            return Path.Combine(GetRomAddinBinDir(), "Rom.MeshProcessing.exe");
        }

        private static string GetRomAddinBinDir()
        {
            // CodeBase is a file URI whose path is escaped, so it is unescaped here; for example,
            // "%20" becomes a space before the folder is taken.
            var pathBuilder = new UriBuilder(Assembly.GetExecutingAssembly().CodeBase);
            return Path.GetDirectoryName(Uri.UnescapeDataString(pathBuilder.Path));
        }

        private readonly IFullContext _context;

        private readonly string _inputMesh;

        private readonly string _outputMesh;

        private Process _process;

        private bool _interrupted;
    }
}
