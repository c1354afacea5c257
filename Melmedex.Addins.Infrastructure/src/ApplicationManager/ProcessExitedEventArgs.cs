using System;
using System.Diagnostics;

namespace Melmedex.Addins.Infrastructure.ApplicationManager
{
    /// <summary>
    /// Carries the exited Process so handlers can read details such as its exit code or id after
    /// exit.
    /// </summary>
    public class ProcessExitedEventArgs : EventArgs
    {
        private readonly Process processThatExited;

        public ProcessExitedEventArgs(Process processThatExited)
        {
            this.processThatExited = processThatExited;
        }
        /// <summary>
        /// Gets the process that exited.
        /// </summary>
        /// <value>
        /// The process that exited.
        /// </value>
        public Process ProcessThatExited { get{ return processThatExited; } }
    }
}
