/*
 * Connects the job manager singleton to the IInquireProxy events for one job token. It subscribes
 * to JobCompleted and JobDownloadCompleted at construction and ignores events for other tokens.
 * Job completion raises StopInquiring, and download completion raises OnInquireComplete with
 * wrapped arguments. The first exception from an OnInquireComplete handler is stored,
 * FlushBackgroundException reports it and clears it, and Dispose unsubscribes both handlers.
 */
using System;
using Melmedex.Addins.Infrastructure.Exceptions;
using Melmedex.Addins.Infrastructure.Solving.Interfaces;
using Melmedex.Addins.Infrastructure.Utilities;
using Melmedex.JobManager;

namespace Melmedex.Addins.Infrastructure.Solving.Inquiring
{
    /// <summary>
    /// Provides RSM integration for inquire files functionality.
    /// </summary>
    internal class RsmInquireProxy : IInquireProxy, IDisposable
    {
        private readonly object exceptionLock = new object();
        private readonly JobToken jobToken;
        /// <summary>
        /// Only the first handler failure is kept; it is read and written under exceptionLock.
        /// </summary>
        private Exception backgroundException;
        private bool disposed;

        /// <summary>
        /// Initializes a new instance of the <see cref="RsmInquireProxy"/> class.
        /// </summary>
        /// <param name="jobToken">The job token.</param>
        internal RsmInquireProxy(JobToken jobToken)
        {
            this.jobToken = jobToken;
            // The singleton keeps this instance subscribed until Dispose removes both handlers.
            JobManager.JobManager.Instance.JobCompleted += RsmJobComplete;
            JobManager.JobManager.Instance.JobDownloadCompleted += RsmJobDownloadComplete;
        }

        #region IInquireProxy Members

        public event EventHandler<InquireCompletedEventArgs> OnInquireComplete;

        public event EventHandler StopInquiring;

        public bool BeginInquireJob(string specialTag)
        {
            // Returns the job manager's result unchanged.
            return JobManager.JobManager.Instance.InquireJob(jobToken, specialTag);
        }

        public void FlushBackgroundException()
        {
            RethrowBackgroundExceptionIfOneOccurred();
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        #endregion

        #region Private methods

        private void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (!disposed)
                {
                    JobManager.JobManager.Instance.JobCompleted -= RsmJobComplete;
                    JobManager.JobManager.Instance.JobDownloadCompleted -= RsmJobDownloadComplete;                }
            }
            disposed = true;
        }

        private void RsmJobComplete(object sender, JobStatusEventArgs eventArgs)
        {
            // Events for other jobs are ignored.
            if (eventArgs.JobToken != jobToken)
            {
                return;
            }

            // Unlike the download handler, exceptions thrown by StopInquiring handlers are not
            // caught here.
            if (StopInquiring != null)
            {
                StopInquiring(this, new EventArgs());
            }
        }

        private void RsmJobDownloadComplete(object sender, JobStatusEventArgs eventArgs)
        {
            if (eventArgs.JobToken != jobToken)
            {
                return;
            }

            // A failing handler is stored here instead of propagating back into the job manager's
            // event raising.
            try
            {
                if (OnInquireComplete != null)
                {
                    OnInquireComplete(this, new RsmInquireCompletedEventArgs(eventArgs));
                }
            }
            catch (Exception exception)
            {
                lock (exceptionLock)
                {
                    if (backgroundException == null)
                    {
                        backgroundException = exception;
                    }
                }
            }
        }

        private void RethrowBackgroundExceptionIfOneOccurred()
        {
            lock (exceptionLock)
            {
                if (backgroundException != null)
                {
                    Exception backgroundEx = backgroundException;
                    // The field is cleared before throwing, so each stored error is reported once.
                    backgroundException = null;
                    GeneralUtilities.ThrowExceptionIfDevelopmentEnvironment(new InquireException(
                        @"An error occurred while inquiring.", backgroundEx));
                }
            }
        }

        #endregion

    }

}
