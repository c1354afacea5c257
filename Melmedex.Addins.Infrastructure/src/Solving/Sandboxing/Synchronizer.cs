namespace Melmedex.Addins.Infrastructure.Solving.Sandboxing
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Threading;
    using Melmedex.Addins.Infrastructure.Interfaces;
    using Melmedex.Addins.Infrastructure.Solving.Rsm;
    using Melmedex.Addins.Infrastructure.Threading;
    using Melmedex.Addins.Infrastructure.Solving.Sandboxing.TaskFiles;

    /// <summary>
    /// Class responsible for copying or removing from a target directory
    /// the contents of one or multiple source directories up until only one
    /// instant. Supports being terminated explicitly or by disposal.
    /// </summary>
    public class Synchronizer : IDisposable
    {
        /// <summary>
        /// Milliseconds between passes; the 2500 ms shutdown join covers five of these and the 1000
        /// ms dispose join two.
        /// </summary>
        private const int ThreadHeartBeat = 500;
        private const int JoinTimeoutFactorWait = 5;
     
        /// <summary>
        /// FileInfo objects representing files or directories to be
        /// synchronized. 
        /// </summary>
        private readonly IEnumerable<TaskFileInfo> synchronizeFiles;

        /// <summary>
        /// Object whose working directory to synchronize with.
        /// </summary>
        private readonly IOwnWorkingDirectory target;

        /// <summary>
        /// Key = file path inside the working directory
        /// Value.Key = File to be synchronized, could be a directory.
        /// Value.Value = Full path to the file or directory.
        /// </summary>
        private readonly Dictionary<string, KeyValuePair<TaskFileInfo, string>> sourceTargetPairs;

        /// <summary>
        /// Thread which monitors the changes in the source and target directories.
        /// </summary>
        private ThreadWrapper syncWorkerThread;

        /// <summary>
        /// Indicates that we're disposed.
        /// </summary>
        private bool disposed;

        /// <summary>
        /// Assume a flag in order to indicate that we should no longer perform any synchronization
        /// </summary>
        private bool hasEnded;

        /// <summary>
        /// A flag to determine if the background thread is done.
        /// </summary>
        private AutoResetEvent syncThreadDone;

        /// <summary>
        /// Initializes a new instance of the <see cref="Synchronizer"/> class.
        /// </summary>
        /// <param name="synchronizeFiles">The source directories we wish to synchronize the target directory with.</param>
        /// <param name="target">The target directory we wish to synchronize.</param>
        internal Synchronizer(
            IEnumerable<TaskFileInfo> synchronizeFiles, IOwnWorkingDirectory target)
        {
            if (synchronizeFiles == null)
            {
                throw new ArgumentNullException("synchronizeFiles");
            }

            this.sourceTargetPairs = new Dictionary<string, KeyValuePair<TaskFileInfo, string>>();
            // The sources are enumerated once and copied, so later changes to the caller's
            // sequence have no effect.
            this.synchronizeFiles = new List<TaskFileInfo>(synchronizeFiles);
            this.target = target;
            this.hasEnded = false;
            this.syncThreadDone = null;
        }

        /// <summary>
        /// Gets a value indicating whether synchronizer has been terminated.
        /// </summary>
        public bool HasEnded
        {
            // Only Shutdown sets this; Dispose leaves it false.
            get { return this.hasEnded; }
        }

        /// <summary>
        /// Gets the source target pairs in the synchronizer.
        /// </summary>
        protected Dictionary<string, KeyValuePair<TaskFileInfo, string>> SourceTargetPairs
        {
            get
            {
                return this.sourceTargetPairs; 
            }
        }

        protected bool IsSyncThreadAlive
        {
            get
            {
                // Once initialized, the event decides liveness; before that, the thread's own
                // state is used.
                if (null != this.syncThreadDone)
                {
                    // A zero timeout polls without blocking.
                    return !this.syncThreadDone.WaitOne(0);
                }
                else if (null == this.syncWorkerThread)
                {
                    return false;
                }

                return this.syncWorkerThread.IsAlive;
            }
        }

        protected bool HasBeenInitialized
        {
            get
            {
                // Shutdown and Dispose null the event again, so this reports false afterwards.
                return null != this.syncThreadDone;
            }
        }

        /// <summary>
        /// Initialize the synchronizer and starts syncing the target with the sources.
        /// </summary>
        public void Initialize()
        {
            // Create the background worker...
            this.syncWorkerThread = new ThreadWrapper
                                        (this.StartMonitoringDirectories);

            // ... configure it ...
            this.syncWorkerThread.Priority = ThreadPriority.AboveNormal;
            // A background thread does not keep the process alive.
            this.syncWorkerThread.IsBackground = true;
            // The event must exist before Start, since the worker's first loop check reads it.
            this.syncThreadDone = new AutoResetEvent(false);

            // ... and start it!
            this.syncWorkerThread.Start();
        }

        /// <summary>
        /// Shutsdown the synchronizer and deletes files that are not located in the sources.
        /// </summary>
        /// <exception cref="System.InvalidOperationException">Thrown if this method is called twice.</exception>
        public void Shutdown()
        {
            // hasEnded is set before the join, so a second call throws even if the first one
            // failed.
            if (this.hasEnded)
            {
                throw new InvalidOperationException
                    ("End can not be called twice");
            }

            // We should stop looking at the directories now, the user has been
            // informed that the directory will no longer be synchronized.
            this.hasEnded = true;

            try
            {
                // Joining at the minimum interval that we're ticking at to guarantee
                // that we have no currectly running thread doing things to the objects.
                if (!this.GracefulJoinBackgroundThread(JoinTimeoutFactorWait * ThreadHeartBeat))
                {
                    // Reached only when a started worker did not finish within the timeout.
                    this.syncWorkerThread.Abort();
                }

                // .. and propagate thrown exceptions in the background thread.
                if (null != this.syncWorkerThread)
                {
                    this.syncWorkerThread.JoinAndRethrow();
                }
            }
            finally
            {
                // Runs even when the rethrow throws, so a later Dispose finds no event and skips
                // the join.
                this.CleanUpAutoResetEvent();
                this.syncWorkerThread = null;
            }
        }

        /// <summary>
        /// Disposes the synchronizer.
        /// </summary>
        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Disposes the synchronizer.
        /// </summary>
        /// <param name="disposing">Should the object dispose itself.</param>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing && !this.disposed)
            {
                try
                {
                    // Joining at the minimum interval that we're ticking at to guarantee
                    // that we have no currectly running thread doing things to the objects.
                    if (!this.GracefulJoinBackgroundThread(1000))
                    {
                        this.syncWorkerThread.Abort();
                    }
                }
                finally
                {
                    // Dispose of the wait handle used to signal the background worker
                    this.CleanUpAutoResetEvent();
                    this.disposed = true;
                }
            }

            // With disposing false nothing is released; only the flag is set.
            this.disposed = true;
        }

        /// <summary>
        /// Does the background work.
        /// </summary>
        protected virtual void DoBackgroundWork()
        {
            // Extract all the files inside the working directory of the object being synchronized. 
            // The update is only pushed.
            foreach (TaskFileInfo file in RsmUtilities.ExpandAndResolveDuplicates(this.synchronizeFiles))
            {
                // A source already tracked is never copied again, so later edits to it are not
                // pushed. The ContainsKey check also keeps Add from throwing on a duplicate key.
                if (file.ExistsInWorkingDirectory() && !this.sourceTargetPairs.ContainsKey(file.FullSourcePath))
                {
                    file.CopyTo(this.target);
                    this.sourceTargetPairs.Add(
                                file.FullSourcePath,
                                new KeyValuePair<TaskFileInfo, string>(
                                    file, Path.Combine(this.target.WorkingDirectory, file.FileName)));
                }
            }

            // Remove any files that are located in the target directory and
            // not in the source directories any longer.
            List<string> keysToBeRemoved = new List<string>();
            foreach (var item in this.sourceTargetPairs)
            {
                // An entry is dropped only when its source is gone and its copy still exists in
                // the target; otherwise it stays tracked.
                if (!(item.Value.Key.ExistsInWorkingDirectory()) && item.Value.Key.ExistsInDirectory(target))
                {
                    if (item.Value.Key.IsDirectory)
                    {
                        // The target path swaps the source working directory for the target's
                        // inside the full source path, e.g. source C:\src, key C:\src\a\b.txt,
                        // target D:\sb gives D:\sb\a\b.txt. The true flag also deletes the
                        // directory's contents.
                        Directory.Delete(item.Key.Replace(item.Value.Key.WorkingDirectory, target.WorkingDirectory), true);
                    }
                    else 
                    {
                        File.Delete(item.Key.Replace(item.Value.Key.WorkingDirectory, target.WorkingDirectory));
                    }

                    // Removal is deferred because changing a Dictionary while enumerating it
                    // throws InvalidOperationException.
                    keysToBeRemoved.Add(item.Key);
                }
            }

            // Removed deleted items from the tracked list.
            foreach (string toRemove in keysToBeRemoved)
            {
                this.sourceTargetPairs.Remove(toRemove);
            }
        }

        /// <summary>
        /// Starts monitoring the source and target directories.
        /// </summary>
        /// <param name="parameter">Reserved for future use.</param>
        private void StartMonitoringDirectories(object parameter)
        {
            // The finally below sets the event again because every WaitOne(0) that succeeds on an
            // AutoResetEvent also clears it; setting it again leaves the loop marked as finished
            // for IsSyncThreadAlive and later waits. An exception from a pass also ends the loop
            // here and is passed on through JoinAndRethrow.
            try
            {
                // Run for as long as the event is not set.
                while (!this.syncThreadDone.WaitOne(0))
                {
                    this.DoBackgroundWork();
                    if (this.syncThreadDone.WaitOne(0))
                    {
                        // Checking again after a pass lets a stop request skip the sleep.
                        return;
                    }

                    // No timer, so we have a heart beat thingie here...
                    Thread.Sleep(ThreadHeartBeat);
                }
            }
            finally
            {
                // Signal that we're leaving the main loop now.
                this.syncThreadDone.Set();
            }
        }

        /// <summary>
        /// Joins the background thread, if the thread is still alive after
        /// <paramref name="timeout"/> the thread should be aborted.
        /// </summary>
        /// <param name="timeout">Milliseconds to wait for current operation to complete.</param>
        /// <returns><c>True</c> if the join was a success, otherwise <c>False</c>.</returns>
        private bool GracefulJoinBackgroundThread(int timeout)
        {
            if (null == this.syncThreadDone)
            {
                // Case where we haven't been started up yet.
                return true;
            }

            // Signal the background thread that we want to end it's main loop.
            this.syncThreadDone.Set();

            if (null == this.syncWorkerThread)
            {
                // Case where we have not been synchronized to any directories yet.
                return true;
            }

            // A thread that has already finished counts as joined without waiting.
            return !this.syncWorkerThread.IsAlive
                    || this.syncWorkerThread.JoinAndRethrow(timeout);
        }

        /// <summary>
        /// Disposes of the <see cref="AutoResetEvent"/> used to indicate a shutdown
        /// of the background thread.
        /// </summary>
        private void CleanUpAutoResetEvent()
        {
            // The null check lets Shutdown and Dispose both call this without closing the event
            // twice.
            if (null != this.syncThreadDone)
            {
                this.syncThreadDone.Close();
                this.syncThreadDone = null;
            }
        }
    }
}
