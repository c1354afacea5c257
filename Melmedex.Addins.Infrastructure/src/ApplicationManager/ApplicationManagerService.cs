using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.Threading;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Utilities;

namespace Melmedex.Addins.Infrastructure.ApplicationManager
{
    /// <summary>
    /// Utility class used by clients to resuse processes when designing their
    /// own application (like BladeGen, TurboGrid etc.). Must be used inside an MelmedexApplicationManager
    /// client.
    /// </summary>
    public class ApplicationManagerService : IDisposable
    {
        #region Fields
        /// <summary>
        /// A lock around data modifications.
        /// </summary>
        private readonly object applicationManagerServiceLock = new object();

        /// <summary>
        /// A queue with hidden processes that are to be reused.
        /// </summary>
        private readonly Queue<Tuple<ApplicationClientProcess, ApplicationSettings>> hiddenApplicationProcesses = new Queue<Tuple<ApplicationClientProcess, ApplicationSettings>>();

        /// <summary>
        /// A dictionary with key data container references and with tuples of type <see cref="ApplicationClientProcess" />
        /// and <see cref="ApplicationSettings" />.
        /// </summary>
        private readonly Dictionary<DataContainerReference, Tuple<ApplicationClientProcess, ApplicationSettings>> shownApplicationProcesses =
            new Dictionary<DataContainerReference, Tuple<ApplicationClientProcess, ApplicationSettings>>();

        /// <summary>
        /// A bool that signals whether or not the current instance has been disposed.
        /// </summary>
        private bool disposed;

        /// <summary>
        /// The custom application client.
        /// </summary>
        private IApplicationClient applicationClient;

        /// <summary>
        /// The maximum number of process instances that are to be reused, i.e.,
        /// the same process instances are hidden / shown multiple times.
        /// </summary>
        private int maximumNumberOfHiddenInstances;

        /// <summary>
        /// The thread that is used for starting process instances.
        /// </summary>
        private Thread startHiddenProcessThread;
        #endregion

        #region Public members
        /// <summary>
        /// Initializes an application.
        /// </summary>
        /// <param name="applicationClient">The custom implementation of the <see cref="IApplicationClient" /> interface.</param>
        /// <param name="maximumNumberOfHiddenInstances">The maximum number of hidden instances for the custom application implementation.</param>
        public void InitializeApplication(IApplicationClient applicationClient, int maximumNumberOfHiddenInstances)
        {
            // Must run before StartApplication and Dispose, which use the client and the preload
            // thread set here.
            this.applicationClient = applicationClient;
            this.maximumNumberOfHiddenInstances = maximumNumberOfHiddenInstances;

            // Watch the client for exit events and programmatic hides
            this.applicationClient.ShownApplicationWantsToHide += OnShownApplicationWantsToHide;
            this.applicationClient.ProcessExited += OnProcessExited;

            // Create the maximum number of hidden processes on a background
            // thread
            this.startHiddenProcessThread = new Thread(this.StartApplicationInstances);
            // StartApplication may be called while this thread is still filling the queue.
            this.startHiddenProcessThread.Start();
        }

        /// <summary>
        /// Starts an application by using the supplied container reference and application settings.
        /// </summary>
        /// <param name="containerReference">The container reference in which the application is to be started.</param>
        /// <param name="applicationSettings">The application settings used by the custom application.</param>
        public void StartApplication(DataContainerReference containerReference, ApplicationSettings applicationSettings)
        {
            if (containerReference == null)
            {
                throw new ArgumentNullException("containerReference");
            }

            ApplicationClientProcess applicationProcess = null;

            // Wait for a maximum of 100 ms to see if the start hidden process thread finishes
            while (!this.startHiddenProcessThread.Join(100))
            {
                // Did the start hidden app thread finish?
                lock (this.applicationManagerServiceLock)
                {
                    // Did the start instance thread start an application?
                    if (this.hiddenApplicationProcesses.Count > 0)
                    {
                        // Grab the first application that was started
                        applicationProcess = this.hiddenApplicationProcesses.Dequeue().Item1;

                        // Make sure that the ProcessExited event was never fired
                        // in this case, we launch a new application instead
                        if (applicationProcess.ProcessExitedHasBeenFired)
                        {
                            applicationProcess = null;
                        }
                        else
                        {
                            // We've grabbed the available instance
                            break;
                        }
                    }
                }
            }

            // If the start hidden process thread finished but still no application was launched, check
            // if the blocking thread managed to launch any
            if (applicationProcess == null)
            {
                lock (this.applicationManagerServiceLock)
                {
                    // Entries whose process already exited are dequeued and dropped here. This is
                    // how dead processes leave the pool. The loop ends at the first live one, or
                    // with null when the queue is empty.
                    while (this.hiddenApplicationProcesses.Count > 0)
                    {
                        // Grab the first application that was started
                        applicationProcess = this.hiddenApplicationProcesses.Dequeue().Item1;

                        // Make sure that the ProcessExited event was never fired
                        // in this case, we launch a new application instance
                        if (applicationProcess.ProcessExitedHasBeenFired)
                        {
                            applicationProcess = null;
                        }
                        else
                        {
                            // We've found an available application instance
                            break;
                        }
                    }
                }
            }

            // Nothing live was pooled, so a process is started synchronously on the caller's
            // thread.
            if (applicationProcess == null)
            {
                // No previous process was available so start a new one
                applicationProcess = new ApplicationClientProcess(this.applicationClient.StartProcess());
            }

            // A container holds at most one shown process. Dictionary.Add throws ArgumentException
            // for a container that already has one.
            lock (this.applicationManagerServiceLock)
            {
                this.shownApplicationProcesses.Add(containerReference, new Tuple<ApplicationClientProcess, ApplicationSettings>(applicationProcess, applicationSettings));
            }

            // Display the process
            this.applicationClient.Show(applicationProcess.ApplicationProcess, containerReference, applicationSettings);
        }
        
        /// <summary>
        /// Stops an application by using the supplied container reference and a boolean variable.
        /// </summary>
        /// <param name="containerReference">The container reference in which the application is to be stopped.</param>
        /// <param name="shouldKillProcess">A boolean variable that signals if the process should be killed.</param>
        public void StopApplication(DataContainerReference containerReference, bool shouldKillProcess)
        {
            if (containerReference == null)
            {
                throw new ArgumentNullException("containerReference");
            }

            // Lock this block since not bother with reentrant lock issues
            lock (this.applicationManagerServiceLock)
            {
                // Get the application settings
                ApplicationSettings currentApplicationSettings =
                    this.shownApplicationProcesses.ContainsKey(containerReference) ?
                    this.shownApplicationProcesses[containerReference].Item2 :
                    null;

                // Hide runs even when the container has no shown entry, with null settings, and
                // before the pool decision.
                this.applicationClient.Hide(containerReference, currentApplicationSettings);

                // Check to see if the OnShownApplicationWantsToHide() handler is being notified due to the program itself
                // requesting to hide the client, or the client deciding to exit itself externally
                if (this.shownApplicationProcesses.ContainsKey(containerReference))
                {
                    // If the recycle count is not too high, put the process in the hidden list for later use
                    if (this.hiddenApplicationProcesses.Count < this.maximumNumberOfHiddenInstances && !shouldKillProcess)
                    {
                        // The tuple keeps the settings it was last shown with. A later
                        // StartApplication replaces them with its own.
                        this.hiddenApplicationProcesses.Enqueue(this.shownApplicationProcesses[containerReference]);
                    }
                    else
                    {
                        // Kill the process for a higher memory efficiency
                        this.applicationClient.ExitProcess(this.shownApplicationProcesses[containerReference].Item1.ApplicationProcess);
                    }

                    this.shownApplicationProcesses.Remove(containerReference);
                }
            }
        }

        /// <summary>
        /// Changes the container reference for an application.
        /// </summary>
        /// <param name="oldContainer">The old container reference.</param>
        /// <param name="newContainer">The new container reference</param>
        public void ChangeContainerForApplication(DataContainerReference oldContainer,
            DataContainerReference newContainer)
        {
            // The entry moves under the new key with the same process and settings. The new
            // container must not already hold a shown process, or Add throws.
            lock (this.applicationManagerServiceLock)
            {
                if (this.shownApplicationProcesses.ContainsKey(oldContainer))
                {
                    ApplicationClientProcess applicationProcess = this.shownApplicationProcesses[oldContainer].Item1;
                    ApplicationSettings applicationSettings = this.shownApplicationProcesses[oldContainer].Item2;
                    this.shownApplicationProcesses.Remove(oldContainer);
                    this.shownApplicationProcesses.Add(newContainer, new Tuple<ApplicationClientProcess, ApplicationSettings>(applicationProcess, applicationSettings));
                }
                else
                {
                    // Only a container that currently shows a process can be moved.
                    throw new InvalidOperationException(
                        string.Format(CultureInfo.InvariantCulture, "No application is running for the container {0}", oldContainer));
                }
            }
        }

        /// <summary>
        /// Gets data container reference for a shown process.
        /// </summary>
        /// <param name="process">The process from which to get the container reference.</param>
        /// <returns>DataContainerReference.</returns>
        public DataContainerReference GetContainerForShownProcess(Process process)
        {
            lock (this.applicationManagerServiceLock)
            {
                // Search the shown process for the passed process, and return the container reference
                foreach (DataContainerReference containerReference in this.shownApplicationProcesses.Keys)
                {
                    // Process does not overload ==, so this matches only the exact Process
                    // instance returned by StartProcess.
                    if (this.shownApplicationProcesses[containerReference].Item1.ApplicationProcess == process)
                    {
                        return containerReference;
                    }
                }
            }

            // Null for a process that is hidden, exited or unknown.
            return null;
        }

        /// <summary>
        /// Disposes of the current instance.
        /// </summary>
        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }
        #endregion

        #region Private members
        /// <summary>
        /// The virtual method that is called when an instance of the current class is asked to Dispose of itself.
        /// </summary>
        /// <param name="disposing">Tells if the current class should be disposed.</param>
        private void Dispose(bool disposing)
        {
            if (disposing && !this.disposed)
            {
                // Unsubscribe first, so exits and hide requests raised by the teardown below no
                // longer reach handlers that modify these collections.
                this.applicationClient.ShownApplicationWantsToHide -= this.OnShownApplicationWantsToHide;
                this.applicationClient.ProcessExited -= this.OnProcessExited;
                
                // Wait for application starting to finish - no deadlocks / infinite loops
                this.startHiddenProcessThread.Join();

                // Processes flagged as exited are skipped. Only live pooled processes are ended.
                foreach (Tuple<ApplicationClientProcess, ApplicationSettings> applicationTuple in this.hiddenApplicationProcesses)
                {
                    // Only kill the process if the ProcessExited event hasn't been fired
                    if (!applicationTuple.Item1.ProcessExitedHasBeenFired)
                    {
                        this.applicationClient.ExitProcess(applicationTuple.Item1.ApplicationProcess);
                    }
                }
                
                this.hiddenApplicationProcesses.Clear();
                
                // Shown processes are hidden with null settings, then ended regardless of the pool
                // limit.
                foreach (DataContainerReference containerReference in this.shownApplicationProcesses.Keys)
                {
                    // Hide the UI
                    this.applicationClient.Hide(containerReference, null);

                    // Terminate the process
                    this.applicationClient.ExitProcess(this.shownApplicationProcesses[containerReference].Item1.ApplicationProcess);
                }

                this.shownApplicationProcesses.Clear();
            }

            // Set even when disposing is false, so a later Dispose(true) skips cleanup.
            this.disposed = true;
        }

        /// <summary>
        /// Triggers when an application wants to hide.
        /// </summary>
        /// <param name="sender">The sender of the event.</param>
        /// <param name="e">The event arguments.</param>
        private void OnShownApplicationWantsToHide(object sender, ShownApplicationWantsToHideEventArgs e)
        {
            // A hide requested by the client always offers the process back to the pool rather
            // than forcing exit.
            this.StopApplication(e.ContainerReferenceForApplicationThatWasClosed, false);
        }

        /// <summary>
        /// Triggers when an external process exits.
        /// </summary>
        /// <param name="sender">The sender of the event.</param>
        /// <param name="e">The event arguments.</param>
        private void OnProcessExited(object sender, ProcessExitedEventArgs e)
        {
            // Lock this block since not bother with reentrant lock issues
            lock (this.applicationManagerServiceLock)
            {
                // First, find the process, and find the container associated with it, if any associated
                DataContainerReference containerForShownProcess = null;
                foreach (DataContainerReference containerReference in this.shownApplicationProcesses.Keys)
                {
                    if (this.shownApplicationProcesses[containerReference].Item1.ApplicationProcess ==
                        e.ProcessThatExited)
                    {
                        containerForShownProcess = containerReference;
                        break;
                    }
                }

                // If the container is not null, then this is the last step in dealing with this process
                // The UI is visible and the close removes the client from the visibility too.  So just make sure
                // the client removes it fom the process list.  If the process exits anyway, there is no need to hide
                // the UI at this point
                if (containerForShownProcess != null)
                {
                    // A shown process that exits on its own is only forgotten. It is neither
                    // hidden nor exited here, and never returns to the pool.
                    this.shownApplicationProcesses.Remove(containerForShownProcess);
                }
                else
                {
                    // See if the process was hidden
                    foreach (Tuple<ApplicationClientProcess, ApplicationSettings> applicationTuple in this.hiddenApplicationProcesses)
                    {
                        if (applicationTuple.Item1.ApplicationProcess == e.ProcessThatExited)
                        {
                            // A hidden entry cannot be removed from the middle of a Queue, so it
                            // is only flagged. StartApplication and Dispose skip flagged entries.
                            // Until then they still count toward the pool limit checked in
                            // StopApplication.
                            applicationTuple.Item1.ProcessExitedHasBeenFired = true;
                            break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Preloads a maximum number of application instances for increased hide / show speed.
        /// </summary>
        private void StartApplicationInstances()
        {
            try
            {
                // A limit of zero or less preloads nothing, and every StartApplication then starts
                // a new process.
                for (int i = 0; i < this.maximumNumberOfHiddenInstances; i++)
                {
                    // Starting happens outside the lock, so a slow start does not block
                    // StartApplication, StopApplication or the exit handler. Only the enqueue is
                    // locked.
                    Process process = this.applicationClient.StartProcess();

                    // Lock this block since not bother with reentrant lock issues
                    lock (this.applicationManagerServiceLock)
                    {
                        // Preloaded entries carry null settings until they are first shown.
                        this.hiddenApplicationProcesses.Enqueue(
                            new Tuple<ApplicationClientProcess, ApplicationSettings>(new ApplicationClientProcess(process), null));
                    }
                }
            }
            catch (Exception e)
            {
                // Any failure ends preloading. Processes already queued stay usable, and the rest
                // are started on demand by StartApplication.
                this.applicationClient.StartProcessErrorOccurred(e);
            }
        }
        #endregion

        #region Other classes
        /// <summary>
        /// A private class that is used by the current class in order to keep track of
        /// whether or not the ProcessExited event was fired even past the application
        /// being hidden.
        /// </summary>
        private class ApplicationClientProcess
        {
            /// <summary>
            /// The process for the application.
            /// </summary>
            private readonly Process applicationProcess;

            /// <summary>
            /// Initializes a new instance of the <see cref="ApplicationClientProcess" /> class.
            /// </summary>
            /// <param name="applicationProcess">The process for the application.</param>
            public ApplicationClientProcess(Process applicationProcess)
            {
                // Stays false until OnProcessExited sees this process while it is hidden.
                this.ProcessExitedHasBeenFired = false;
                this.applicationProcess = applicationProcess;
            }

            /// <summary>
            /// Gets the process for the application.
            /// </summary>
            public Process ApplicationProcess
            {
                get
                {
                    return this.applicationProcess;
                }
            }

            /// <summary>
            /// Gets or sets a value indicating whether the ProcessExited event was fired.
            /// </summary>
            public bool ProcessExitedHasBeenFired { get; set; }
        }
        #endregion
    }
}
