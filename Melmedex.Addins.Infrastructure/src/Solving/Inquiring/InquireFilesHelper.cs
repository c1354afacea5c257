using Melmedex.Addins.Infrastructure.Solving.Interfaces;
using Melmedex.Addins.Infrastructure.Utilities;
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;

namespace Melmedex.Addins.Infrastructure.Solving.Inquiring
{
    /// <summary>
    /// Helper used to coordinate the process of copying inquired files to the working directory.
    /// </summary>
    public class InquireFilesHelper : IDisposable
    {
        private readonly IInquireProxy inquireProxy;
        private bool disposed;

        private readonly object pendingInquireJobSpecialTagsLock = new object();
        /// <summary>
        /// Tags with a request outstanding, mapped to the object that handles their download. An
        /// entry is removed only once the completion callback for that tag has run.
        /// </summary>
        private readonly Dictionary<string, IInquireJobFiles> pendingInquireJobSpecialTags = new Dictionary<string, IInquireJobFiles>();
        /// <summary>
        /// Never reset once set. After that it blocks new requests and new copies for the lifetime
        /// of this helper.
        /// </summary>
        private readonly ManualResetEvent preventInquireJob = new ManualResetEvent(false);
        /// <summary>
        /// Number of OnInquireComplete calls in progress. OnStopInquiring waits for it to reach
        /// zero.
        /// </summary>
        private long numberOfPendingInquireFileCopies;
        // Keep a queue of requested inquire jobs.  This will help to ensure that we never have really
        // stale results for our custom file inquire type.
        private readonly Queue<string> inquireQueue = new Queue<string>();


        internal InquireFilesHelper(IInquireProxy inquireProxy)
        {
            if (inquireProxy == null) throw new ArgumentNullException("inquireProxy");
            this.inquireProxy = inquireProxy;
            // Both subscriptions are removed in Dispose.
            this.inquireProxy.OnInquireComplete += OnInquireComplete;
            this.inquireProxy.StopInquiring += OnStopInquiring;
        }

        public void InquireFiles(string specialTag, IInquireJobFiles inquirer)
        {
            //  Don't attempt to download more files after we've stopped inquire or after
            //  we've downloaded the final results.
            // Perform the check here and also in OnInquireComplete
            if (preventInquireJob.WaitOne(0))
            {
                return;
            }

            lock (pendingInquireJobSpecialTagsLock)
            {
                // At most one request per tag is outstanding. A call for a tag that is still
                // pending is dropped and logged to the console.
                if (!pendingInquireJobSpecialTags.ContainsKey(specialTag))
                {
                    EnqueueInquireJob(specialTag, inquirer);
                }
                else
                {
                    Console.WriteLine("Inquire job called for special tag {0} while another inquire job is still pending for that special tag.  You may be polling too often for this special tag.  I'm going to skip this one.", specialTag);
                }
            }

            // Dequeues one tag per call, and BeginInquireJob runs outside the lock.
            TryInquireJobFromQueue();
        }

        #region IDisposable Implementation

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        #endregion

        #region Private methods

        private void EnqueueInquireJob(string specialTag, IInquireJobFiles inquirer)
        {
            lock (pendingInquireJobSpecialTagsLock)
            {
                pendingInquireJobSpecialTags.Add(specialTag, inquirer);
                inquireQueue.Enqueue(specialTag);
            }
        }

        private void TryInquireJobFromQueue()
        {
            string specialTagToInquire = null;
            lock (pendingInquireJobSpecialTagsLock)
            {
                if (inquireQueue.Count > 0)
                {
                    specialTagToInquire = inquireQueue.Dequeue();
                }
            }

            if (specialTagToInquire != null)
            {
                inquireProxy.BeginInquireJob(specialTagToInquire);
            }
        }

        private void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (!disposed)
                {
                    preventInquireJob.Close();
                    inquireProxy.OnInquireComplete -= OnInquireComplete;
                    inquireProxy.StopInquiring -= OnStopInquiring;
                }
            }
            disposed = true;
        }

        private void OnStopInquiring(object sender, EventArgs e)
        {
            // Set before waiting, so no new copy can begin while the count drains.
            preventInquireJob.Set();

            // Here we are just waiting for all pending file copies to complete as we don't want the call
            // to return from Solve until all pending results are downloaded.  There is no possibility
            // of creating a new pending file copy because the above call to preventInquireJob.Set() has
            // guaranteed that no new file copy threads can be created.
            while (Interlocked.Read(ref numberOfPendingInquireFileCopies) > 0)
            {
                Thread.Sleep(250);
            }
        }

        private void OnInquireComplete(object sender, InquireCompletedEventArgs e)
        {
            // Counted before the stop check. If the stop arrives after the check, OnStopInquiring
            // already sees this copy and waits for it.
            Interlocked.Increment(ref numberOfPendingInquireFileCopies);

            try
            {
                //  Don't attempt to download more files after we've stopped inquire or after we've downloaded the final results.
                if (preventInquireJob.WaitOne(0))
                {
                    // Request to stop inquiring - we're done
                    return;
                }

                IInquireJobFiles inquirer = null;
                lock (pendingInquireJobSpecialTagsLock)
                {
                    // Completions for an empty tag or a tag that is not pending are ignored.
                    if (!string.IsNullOrEmpty(e.SpecialTag) && pendingInquireJobSpecialTags.ContainsKey(e.SpecialTag))
                    {
                        inquirer = pendingInquireJobSpecialTags[e.SpecialTag];
                    }
                }

                if (inquirer != null)
                {
                    try
                    {
                        // Only IOException is handled here. Other exceptions propagate to whoever
                        // raised OnInquireComplete.
                        inquirer.InquireDownloadComplete(e);
                    }
                    catch (IOException ioe)
                    {
                        // Intentionally swallowing exception that could occur due to some i/o problem copying the file
                        // as long as we are not in dev mode.
                        GeneralUtilities.ThrowExceptionIfDevelopmentEnvironment(ioe);
                    }
                    finally
                    {
                        // Removed even after a failure, so the tag can be requested again.
                        lock (pendingInquireJobSpecialTagsLock)
                        {
                            // Remove the task file info from the inquire objects collection
                            pendingInquireJobSpecialTags.Remove(e.SpecialTag);
                        }
                    }
                }
            }
            finally
            {
                // If we stopped this copy operation and threw an exception, we still
                // need to make sure to update the count of the pending file copies.
                Interlocked.Decrement(ref numberOfPendingInquireFileCopies);
            }
        }

        #endregion

    }
}
