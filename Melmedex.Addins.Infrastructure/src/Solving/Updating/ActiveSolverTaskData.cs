/*
 * Groups the objects that one running solver task uses and forwards calls to them: an inquire
 * proxy, an inquire helper, a file inquirer, an optional communication channel, and a synchronizer
 * created on demand. The constructor requires the first three. The channel may be null, so every
 * use of it is guarded. The synchronizer stays null until StartSynchronizer builds it, and
 * StopActiveOperations shuts it down and clears it, so a later start creates a new one. Dispose
 * releases the inquire objects, then the channel, then the synchronizer, and does so only once.
 */
using Melmedex.Core.Commands;
using Melmedex.Addins.Infrastructure.Solving.Data;
using Melmedex.Addins.Infrastructure.Solving.Inquiring;
using Melmedex.Addins.Infrastructure.Solving.Interfaces;
using Melmedex.Addins.Infrastructure.Solving.Sandboxing;
using Melmedex.Addins.Infrastructure.Solving.Sec.Communication;


namespace Melmedex.Addins.Infrastructure.Solving.Updating
{
    /// <summary>
    /// Encapsulate all active solver task objects under one class
    /// </summary>
    internal sealed class ActiveSolverTaskData : System.IDisposable
    {
        private readonly IInquireProxy inquireProxy;
        private readonly InquireFilesHelper inquireHelper;
        private readonly FileInquirer fileInquirer;
        /// <summary>
        /// Not readonly, because it is created late and reset to null by StopActiveOperations and
        /// DisposeSynchronizer; IsSynchronizerActive only tests whether it is non-null.
        /// </summary>
        private Synchronizer synchronizer;
        private readonly SecCommunicationChannelBase secCommunicationChannel;
        private bool disposed;

        /// <summary>
        /// The communication channel is the only argument not checked for null, so it may be
        /// absent.
        /// </summary>
        internal ActiveSolverTaskData(IInquireProxy inquireProxy, InquireFilesHelper inquireHelper, FileInquirer fileInquirer, SecCommunicationChannelBase secCommunicationChannel)
        {
            if (inquireProxy == null)
            {
                throw new System.ArgumentNullException("inquireProxy");
            }            
            if (inquireHelper == null)
            {
                throw new System.ArgumentNullException("inquireHelper");
            }            
            if (fileInquirer == null)
            {
                throw new System.ArgumentNullException("fileInquirer");
            }
            this.inquireProxy = inquireProxy;
            this.inquireHelper = inquireHelper;
            this.fileInquirer = fileInquirer;
            this.secCommunicationChannel = secCommunicationChannel;
        }

        #region Public (but not exposed) Methods
        internal int NumberofInquireJobs
        {
            get
            {
                if (fileInquirer == null)
                {
                    return 0;
                }
                return fileInquirer.NumberofInquireJobs;
            }
        }

        internal bool IsSynchronizerActive 
        { 
            get {return synchronizer != null;} 
        }

        #endregion

        #region IDisposable Members

        /// <summary>
        /// The disposed flag makes any later call skip all cleanup, so each owned object is
        /// disposed at most once through this method.
        /// </summary>
        public void Dispose()
        {
            if (!disposed)
            {
                DisposeOfInquireObjects();
                DisposeSecCommunicationChannel();
                DisposeSynchronizer();
            }
            disposed = true;
            System.GC.SuppressFinalize(this);
        }

        #endregion

        #region Methods

        internal void ThrowInquireExceptionIfOneOccurred()
        {
            fileInquirer.ThrowInquireExceptionIfOneOccurred();
        }

        internal void StartPollingForSpecifiedOutputFiles()
        {
            fileInquirer.StartInquireTimers();
        }

        internal void OnInquireFilesComplete(InquireCompletedEventArgs eventArgs, IFullContext context)
        {
            fileInquirer.OnInquireFilesComplete(eventArgs, context);
        }

        internal void InquireFiles(string specialTag, SolverTask solverTask)
        {
            inquireHelper.InquireFiles(specialTag, solverTask);
        }

        internal void StopInquireTimers()
        {
            fileInquirer.StopInquireTimers();
        }

        internal void FlushInquireProxyExceptions()
        {
            inquireProxy.FlushBackgroundException();
        }

        internal void ShutdownSecCommunication()
        {
            if (secCommunicationChannel != null)
            {
                secCommunicationChannel.Shutdown();
            }
        }

        /// <summary>
        /// Unlike StopActiveOperations, this keeps the reference, so IsSynchronizerActive stays
        /// true. A synchronizer that has already ended is not shut down again.
        /// </summary>
        internal void ShutdownSynchronizer()
        {
            if (synchronizer != null && !synchronizer.HasEnded)
            {
                synchronizer.Shutdown();
            }
        }

        internal void StartSynchronizer(SolverTaskSandbox solverTaskSandbox, SolverTask solverTask)
        {
            // Repeated calls reuse the existing synchronizer. A new one is built from the task
            // file info that the sandbox returns for its SynchronizeStorageCollection, and it is
            // initialized once, right after construction.
            if (synchronizer == null)
            {
                synchronizer = new Synchronizer(
                    solverTaskSandbox.GetTaskFileInfoFromStorageCollection(solverTaskSandbox.SynchronizeStorageCollection, solverTask), solverTaskSandbox);
                synchronizer.Initialize();
            }
        }

        /// <summary>
        /// Steps run in order: inquire timers stop first, then the synchronizer is shut down and
        /// cleared, then pending background exceptions on the proxy are flushed. The channel is
        /// stopped only if it was started, whereas ShutdownSecCommunication calls Shutdown whenever
        /// the channel exists.
        /// </summary>
        internal void StopActiveOperations()
        {
            StopInquireTimers(); 
            
            if (this.synchronizer != null)
            {
                this.synchronizer.Shutdown();
                this.synchronizer = null;
            }
            if (this.inquireProxy != null)
            {
                this.inquireProxy.FlushBackgroundException();
            }
            if (this.secCommunicationChannel != null && this.secCommunicationChannel.IsStarted)
            {
                this.secCommunicationChannel.StopCommunication();
            }
        }
        #endregion

        #region Private Methods

        private void DisposeSecCommunicationChannel()
        {
            if (this.secCommunicationChannel != null)
            {
                this.secCommunicationChannel.Dispose();
            }
        }

        /// <summary>
        /// The file inquirer is disposed first, then the proxy, then the helper.
        /// </summary>
        private void DisposeOfInquireObjects()
        {
            if (this.fileInquirer != null)
            {
                this.fileInquirer.Dispose();
            }
            if (this.inquireProxy != null)
            {
                this.inquireProxy.Dispose();
            }
            if (this.inquireHelper != null)
            {
                this.inquireHelper.Dispose();
            }
        }

        private void DisposeSynchronizer()
        {
            if (this.synchronizer != null)
            {
                // The finally clears the reference even when Dispose throws, so
                // IsSynchronizerActive reports false afterwards and the exception still
                // propagates.
                try
                {
                    this.synchronizer.Dispose();
                }
                finally
                {
                    this.synchronizer = null;
                }
            }
        }
        #endregion
    }
}
