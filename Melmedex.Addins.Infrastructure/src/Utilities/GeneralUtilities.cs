using System;
using System.Diagnostics;
using System.Security.Permissions;
using Melmedex.Addins.Infrastructure.StaticHelpers;
using Melmedex.Core.Messaging;
using Melmedex.Utilities.Process;

namespace Melmedex.Addins.Infrastructure.Utilities
{
    /// <summary>
    /// Various general utilities
    /// </summary>
    public static class GeneralUtilities
    {
        /// <summary>
        /// Specifies whether a development environment is being used. 
        /// </summary>
        public static bool IsDevelopmentEnvironment
        {
            get
            {
                string value = Environment.GetEnvironmentVariable("MELMEDEX_FRAMEWORK_DEVELOPMENT");
                // Only the exact value "1" enables development mode; "true" or "yes" do not. The
                // variable is reread on every access.
                return string.IsNullOrEmpty(value) == false && value == "1";
            }
        }

        /// <summary>
        /// Waits for the specified process and it's associated child process tree to exit before returning.
        /// </summary>
        /// <param name="process">This parameter cannot be null</param>
        [PermissionSet(SecurityAction.Demand, Name = "FullTrust")]
        public static void WaitForProcessTreeToExit(Process process)
        {
            if (process == null)
            {
                throw new ArgumentNullException("process");
            }

            // Waits on the whole tree without killing anything.
            PerformActionOnProcessTree(process, false, true);
        }

        /// <summary>
        /// Kill the process tree (descendants). Do not call WaitForExit after calling this method.
        /// </summary>
        /// <param name="process">This parameter cannot be null</param>
        [PermissionSet(SecurityAction.Demand, Name = "FullTrust")]
        public static void KillProcessTree(Process process)
        {
            KillProcessTree(process, true);
        }

        /// <summary>
        /// Kill the process tree (descendants)
        /// </summary>
        /// <param name="process">This parameter cannot be null</param>
        /// <param name="waitForExit">Wait for the process to end. Do not call WaitForExit after calling this method.</param>
        [PermissionSet(SecurityAction.Demand, Name = "FullTrust")]
        public static void KillProcessTree(Process process, bool waitForExit)
        {
            if (process == null)
            {
                throw new ArgumentNullException("process");
            }

            // An already exited root is skipped entirely, so its descendants are neither
            // enumerated nor killed.
            if (!process.HasExited)
            {
                PerformActionOnProcessTree(process, true, waitForExit);
            }
        }

        /// <summary>
        /// Throw an invalid operation exception if we're in a development environment.
        /// </summary>
        /// <param name="exception">Exceptino with error message to put into the invalid operation exception.</param>
        public static void ThrowExceptionIfDevelopmentEnvironment(Exception exception)
        {
            if (exception == null)
            {
                throw new ArgumentNullException("exception");
            }

            // In development mode the failure becomes an exception that keeps the original as its
            // inner exception. Otherwise only the message is published and execution continues.
            if (IsDevelopmentEnvironment)
            {
                // Throwing an exception in development mode
                throw new InvalidOperationException(exception.Message, exception);
            }
            else
            {
                ErrorHelper.PublishMessage(MessageType.Error, exception.Message, null, null, null);
            }
        }

        #region Private methods for killing process

        /// <summary>
        /// Recursive and depth first: every child's subtree is handled before this process is
        /// killed or waited on.
        /// </summary>
        private static void PerformActionOnProcessTree(Process process, bool kill, bool waitForExit)
        {
            if (process == null)
            {
                return;
            }

            // Using a try while we work through how to get the exception condition documented.
            try
            {
                // A FormatException while enumerating ends the descent at this level, but this
                // process itself is still handled below.
                foreach (Process p in ProcessUtilities.EnumerateProcesses(process))
                {
                    PerformActionOnProcessTree(p, kill, waitForExit);
                }
            }
            catch (FormatException)
            {
            }

            // Sometimes the enumeraator doesn't capture the very last process 
            // that has started and finished, so double check that the exited
            // process really has exited.
            if (!process.HasExited)
            {
                // Both caught exceptions are ignored, so the call returns normally even when this
                // process cannot be killed or awaited.
                try
                {
                    if (kill)
                    {
                        process.Kill();
                    }
                    if (waitForExit)
                    {
                        process.WaitForExit();
                    }
                }
                catch (InvalidOperationException)
                {
                    // There is no process associated with this object
                }
                catch (System.ComponentModel.Win32Exception)
                {
                    // Signifies termination of a process that requires elevated privileges
                }
            }
        }

        #endregion
    }
}
