/*
 * Brackets a span of work with a progress-monitor task: the constructor sets the monitor's abort
 * and interrupt flags and begins a task of 100 units, and Dispose or the finalizer ends it. Use it
 * in a using block so the task ends when the block exits.
 */
using Melmedex.Core.Commands;
using Melmedex.Core.Locale;
using System;

namespace Melmedex.Addins.Infrastructure.Progress
{
    public sealed class DisableProgressMonitorHelper : IDisposable
    {
        private readonly bool canAbort;
        private readonly bool canInterrupt;
        private readonly IFullContext context;
        /// <summary>
        /// Set by the first EndProgressMonitor call, so EndTask runs only once, whether Dispose or
        /// the finalizer comes first.
        /// </summary>
        private bool ended;

        public DisableProgressMonitorHelper(bool canAbort, bool canInterrupt, IFullContext context)
        {
            if (context == null)
            {
                throw new ArgumentNullException("context", "Context cannot be null");
            }

            this.canAbort = canAbort;
            this.canInterrupt = canInterrupt;
            this.context = context;
            DisableProgressMonitor();
        }

        ~DisableProgressMonitorHelper()
        {
            EndProgressMonitor();
        }

        public void Dispose()
        {
            EndProgressMonitor();
            GC.SuppressFinalize(this);
        }

        private void EndProgressMonitor()
        {
            if (ended == true)
            {
                return;
            }

            ended = true;
            context.ProgressMonitor.EndTask(null);
        }

        private void DisableProgressMonitor()
        {
            context.ProgressMonitor.CanAbort = canAbort;
            context.ProgressMonitor.CanInterrupt = canInterrupt;
            context.ProgressMonitor.BeginTask(Message.Format("Solving..."), 100, null);
        }
    }
}
