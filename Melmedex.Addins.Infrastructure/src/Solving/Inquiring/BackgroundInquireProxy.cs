/*
 * Relays inquiry jobs for an external solver process: BeginInquireJob raises OnInquireComplete
 * through an asynchronous delegate invocation and reports success at once, and the solver's Exited
 * event is forwarded as StopInquiring. Exceptions from completion handlers cannot reach the
 * caller's thread, so the first one is stored under exceptionLock until FlushBackgroundException
 * takes and clears it. Disposing detaches the Exited handler.
 */
namespace Melmedex.Addins.Infrastructure.Solving.Inquiring
{
    using Melmedex.Addins.Infrastructure.Exceptions;
    using Melmedex.Addins.Infrastructure.Solving.Interfaces;
    using Melmedex.Addins.Infrastructure.Utilities;
    using System;
    using System.Diagnostics;
    using System.Security.Permissions;

    internal class BackgroundInquireProxy : IInquireProxy, IDisposable
    {
        private readonly Process solverProcess;
        private bool disposed;
        private readonly object exceptionLock = new object();
        /// <summary>
        /// Holds only the first handler exception since the last flush; later ones are dropped
        /// while it is set.
        /// </summary>
        private Exception backgroundException;

        [PermissionSet(SecurityAction.Demand, Name = "FullTrust")]
        internal BackgroundInquireProxy(Process solverProcess)
        {
            this.solverProcess = solverProcess;
            // Undone in Dispose, so the process stops calling back into this proxy once it is
            // disposed.
            this.solverProcess.Exited += this.SolverProcessExited;
        }

        public event EventHandler<InquireCompletedEventArgs> OnInquireComplete;
        public event EventHandler StopInquiring;
        public bool BeginInquireJob(string specialTag)
        {
            if (this.OnInquireComplete != null)
            {
                var triggerOnInquireComplete = new Action<InquireCompletedEventArgs>(this.TriggerOnInquireCompleteAsync);
                // Returns without waiting for handlers; with no subscribers nothing is started,
                // yet true is still returned.
                triggerOnInquireComplete.BeginInvoke(new InquireCompletedEventArgs(specialTag), null, null);
            }

            return true;
        }

        public void FlushBackgroundException()
        {
            this.RethrowBackgroundExceptionIfOneOccurred();
        }

        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

        private void Dispose(bool disposing)
        {
            // Guarded by the flag so repeated calls detach the handler only once.
            if (disposing && !this.disposed)
            {
                this.solverProcess.Exited -= this.SolverProcessExited;
            }

            this.disposed = true;
        }

        private void SolverProcessExited(object sender, EventArgs e)
        {
            // Raised under the same lock as the exception state, so it never overlaps a store or a
            // flush.
            lock (this.exceptionLock)
            {
                if (this.StopInquiring != null)
                {
                    this.StopInquiring(this, new EventArgs());
                }
            }
        }

        private void TriggerOnInquireCompleteAsync(InquireCompletedEventArgs eventArgs)
        {
            try
            {
                this.OnInquireComplete(this, eventArgs);
            }
            catch (Exception e)
            {
                lock (this.exceptionLock)
                {
                    if (this.backgroundException == null)
                    {
                        this.backgroundException = e;
                    }
                }
            }
        }

        private void RethrowBackgroundExceptionIfOneOccurred()
        {
            lock (this.exceptionLock)
            {
                if (this.backgroundException != null)
                {
                    var exception = this.backgroundException;
                    // Cleared before being handed on, so each stored exception is surfaced by at
                    // most one flush.
                    this.backgroundException = null;
                    GeneralUtilities.ThrowExceptionIfDevelopmentEnvironment(new InquireException("An error occurred while inquiring.", exception));
                }
            }
        }

        private delegate void TriggerInquireEvent(string specialTag);
    }
}
