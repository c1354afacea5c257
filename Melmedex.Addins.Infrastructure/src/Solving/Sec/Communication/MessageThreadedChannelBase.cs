using System;
using System.Linq;
using System.Threading;
using Melmedex.Addins.Infrastructure.Exceptions;
using Melmedex.Addins.Infrastructure.Solving.Interfaces;
using Melmedex.Addins.Infrastructure.Threading;

namespace Melmedex.Addins.Infrastructure.Solving.Sec.Communication
{
    /// <summary>
    /// Abstract base class for any implementation of <see cref="SecCommunicationChannelBase"/> which needs to
    /// repeatedly fire a channel function on a background worker thread. The implementing class is required to implement
    /// the <see cref="DoBackgroundWork()"/> method, which will be fired reptedly at the interval specified by 
    /// <see cref="WorkerHeartBeat"/>.
    /// </summary>
    /// <remarks>
    /// When a class derived from this class is constructed, <see cref="SecCommunicationChannelBase.IsStarted"/> must be checked
    /// to determine whether a channel already exists, or whether a new one should be staretd. If a channel does already 
    /// exist when a class derived from this one is constructed, the <see cref="SecCommunicationChannelBase.Start()"/>  
    /// method should not be called a second time.
    /// </remarks>
    public abstract class MessageThreadedChannelBase : SecCommunicationChannelBase
    {
        /// <summary>
        /// Pause in milliseconds between passes of the worker loop. It also scales the join waits:
        /// Shutdown waits 5 * 1000 = 5000 ms and Dispose waits 2 * 1000 = 2000 ms.
        /// </summary>
        private const int WorkerHeartBeat = 1000;
        private const int JoinTimeoutFactorWait = 5;

        private ThreadWrapper messageFiringThread;
        private bool hasEnded;
        private Exception exceptionHolder;
        private IMessageThreadedChannelHook messageThreadedChannelHook;
        private bool hookInitialized;
        private bool disposed;
        private AutoResetEvent messageThreadDone;
        private bool initialized;

        private readonly object hookLock = new object();
        /// <summary>
        /// Cleared in the constructor when SecUtilities.DisableLiveSecCommunication is set. In that
        /// case Initialize starts no worker and Shutdown skips the join, the stop and the hook
        /// shutdown.
        /// </summary>
        private readonly bool liveEnabled = true;

        /// <summary>
        /// Implement this to return true when it is ok to start the underlying solver.
        /// Clients may choose to override this method to always return true if they wish to restart the solver 
        /// immediately in order to avoid issues with what thread the solver should start on.
        /// Clients may also choose to return true after shutdown is requested by setting a bool and returning false otherwise.
        /// </summary>
        protected abstract bool CanStart { get; }

        /// <summary>
        /// Implement this to specify the amount of time (in seconds) for which to attempt to start the underlying solver.
        /// The amount of time will be passed into <see cref="SecCommunicationChannelBase.Start(int)"/>
        /// </summary>
        protected abstract int StartTimeCount { get; }

        /// <summary>
        /// Implement this to perform any work that should be done repeatedly on the background thread. It will be called
        /// repeatedly, with <see cref="WorkerHeartBeat"/> milliseconds between the call, no matter how long the amount
        /// of work is, so it is reccomended that the amount of work be kept at a minimum.
        /// </summary>
        protected abstract void DoBackgroundWork();

        /// <summary>
        /// Constructor which takes the path to the working directory
        /// </summary>
        /// <param name="workingDirectory">The path to the working directory</param>
        protected MessageThreadedChannelBase(string workingDirectory) : this(workingDirectory, null)
        {
        }

        /// <summary>
        /// Constructor which takes the path to the working directory, and optionally a hook
        /// </summary>
        /// <param name="workingDirectory">The path to the working directory</param>
        /// <param name="messageThreadedChannelHook">The message threaded channel hook to set for this message thread</param>
        protected MessageThreadedChannelBase(string workingDirectory, IMessageThreadedChannelHook messageThreadedChannelHook) : base(workingDirectory)
        {
            if (messageThreadedChannelHook != null)
            {
                this.messageThreadedChannelHook = messageThreadedChannelHook;
                // The constructor calls SetOnChannel directly instead of going through
                // SetChannelHook, so the started-channel check there does not run.
                this.messageThreadedChannelHook.SetOnChannel(this);
            }

            if (SecUtilities.DisableLiveSecCommunication)
            {
                liveEnabled = false;
            }
        }

        /// <summary>
        /// Gets a bool indicating whether or not this channel has been ended
        /// after a call to <see cref="Shutdown"/>
        /// </summary>
        public bool HasEnded { get { return hasEnded; } }

        /// <summary>
        /// Checks whether or not the background creation thread is still running.
        /// </summary>
        protected bool IsMessageThreadAlive
        {
            get
            {
                if (messageFiringThread == null)
                {
                    return false;
                }

                return messageFiringThread.IsAlive;
            }
        }

        /// <summary>
        /// Gets a bool specifying whether or not this channel has set a anchor or calback or whatever implementing channel hook
        /// </summary>
        protected bool HasChannelHook { get { lock (hookLock) { return (messageThreadedChannelHook != null); } } }

        /// <summary>
        /// Gets a bool specifying whether this class has been initialized (and whether <see cref="Initialize"/> has been called).
        /// </summary>
        protected bool HasBeenInitialized { get { return initialized; } }

        /// <summary>
        /// Gets a bool specifying whether or not this object has been ended via <see cref="Shutdown"/>
        /// </summary>
        protected bool HasBeenShutdown { get { return hasEnded; } }

        /// <summary>
        /// Initializes the background thread in a nicely started state.
        /// </summary>
        public override void Initialize()
        {
            // Set before the live check so that Shutdown is allowed even when no worker was
            // started.
            initialized = true;

            if (!liveEnabled)
            {
                return;
            }

            messageFiringThread = new ThreadWrapper(WorkerThreadStart);
            // Reset so the hook's Initialize runs again on the new worker thread.
            hookInitialized = false;
            messageFiringThread.IsBackground = true;
            // Must exist before Start below, because the worker's first step is WaitOne on this
            // event.
            messageThreadDone = new AutoResetEvent(false);
            messageFiringThread.Start();
        }

        /// <summary>
        /// Performs a graceful shutdown of the underlying solver and background thread.
        /// The underlying thread will be given a given grace period within which to cleanly 
        /// and gracefully shut down before being aborted.
        /// </summary>
        public override void Shutdown()
        {
            if (!HasBeenInitialized)
            {
                throw new InvalidOperationException("Shutdown should not be called if Initialize has never been called");
            }

            if (hasEnded)
            {
                throw new InvalidOperationException("End can not be called twice");
            }

            // Set before any teardown, so a second call throws even if a later step throws.
            hasEnded = true;

            if (liveEnabled)
            {
                // Signals the worker and waits up to 5000 ms. The worker only checks the signal
                // between steps, so a long DoBackgroundWork or a 1000 ms sleep delays its exit.
                bool gracefulCloseSuccess = GracefulJoinBackgroundThread(JoinTimeoutFactorWait * WorkerHeartBeat);
                // Stopped after the join, so a worker that exited cannot restart or use the
                // channel meanwhile. IsStarted is checked because StopCommunication throws when
                // not started.
                if (IsStarted)
                {
                    StopCommunication();
                }

                if (!gracefulCloseSuccess)
                {
                    messageFiringThread.Abort();
                }

                // Closed only after the worker has exited or been aborted, because the worker loop
                // reads this event.
                CleanUpAutoResetEvent();
                ShutdownHookIfNeeded();

                messageFiringThread = null;
            }

            // Runs whether or not live communication was enabled.
            PerformMandatoryCleanUp();

            // A failure captured by the worker is raised here, after all cleanup, as the inner
            // exception.
            if (exceptionHolder != null)
            {
                throw new ChannelDiedException("An exception occured on the channel message thread", exceptionHolder);
            }
        }

        /// <summary>
        /// Sets the call back for this channel. If the underlying object to be handled from this channel has been set, this
        /// object will be called repeatedly on the background thread while the channel is active, and communcation
        /// is not otherwise blocked.
        /// </summary>
        /// <param name="channelHook">The channel hook to set for this channel. It will be initialized on the background thread.</param>
        protected internal override void SetChannelHook(IChannelHook channelHook)
        {
            var cast = channelHook as IMessageThreadedChannelHook;
            if (cast == null)
            {
                throw new ArgumentException("channelHook must implement the derived IChannelHook interface, IMessageThreadedChannelHook");
            }

            SetChannelHook(cast);
        }

        /// <summary>
        /// Sets the call back for this channel. If the underlying object to be handled from this channel has been set, this
        /// object will be called repeatedly on the background thread while the channel is active, and communcation
        /// is not otherwise blocked.
        /// </summary>
        /// <param name="channelHook">The channel hook to set for this channel. It will be initialized on the background thread.</param>
        protected internal virtual void SetChannelHook(IMessageThreadedChannelHook channelHook)
        {
            // Same lock the worker holds while calling the hook, so a hook is never replaced
            // mid-callback.
            lock (hookLock)
            {
                if (IsStarted)
                {
                    throw new InvalidOperationException("A hook can not be set after the channel has been started");
                }

                messageThreadedChannelHook = channelHook;

                base.SetChannelHook(channelHook);
            }
        }

        /// <summary>
        /// Performs necessary clean up of objects created in this class.
        /// </summary>
        /// <param name="disposing">Flag denoting whether or not this is being called as a result of <see cref="SecCommunicationChannelBase.Dispose()"/>. Disposable
        /// resources will not be disposed if this value is false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && !disposed)
            {
                // After Shutdown the event is null, so the join reports success and Abort is not
                // reached on the cleared thread.
                if (!GracefulJoinBackgroundThread(2 * WorkerHeartBeat))
                {
                    messageFiringThread.Abort();
                }

                CleanUpAutoResetEvent();
                ShutdownHookIfNeeded();
            }

            disposed = true;
        }

        /// <summary>
        /// Helper method of the background thread. Repeatedly calls the <see cref="DoBackgroundWork"/> method of this class.
        /// </summary>
        /// <param name="parameter">The thread parameter. Not used.</param>
        private void WorkerThreadStart(object parameter)
        {
            try
            {
                var callbackCount = 0;

                // WaitOne(0) polls without blocking. A true result also resets the AutoResetEvent,
                // so every check that sees the signal must leave the loop at once.
                while (!messageThreadDone.WaitOne(0))
                {
                    // Retried on every pass until CanStart allows it and a start succeeds.
                    // Start(StartTimeCount) can block for about StartTimeCount seconds, which
                    // delays stop checks.
                    if (!IsStarted)
                    {
                        StartIfPossible();
                    }

                    if (IsStarted)
                    {
                        DoBackgroundWork();
                    }

                    // Re-checked after the channel work so a stop request skips the hook call and
                    // the sleep.
                    if (messageThreadDone.WaitOne(0))
                    {
                        break;
                    }

                    // The hook's Initialize and DoBackgroundWork run under the lock, so
                    // SetChannelHook and HasChannelHook block until they return.
                    lock (hookLock)
                    {
                        // If there exists something that needs to be called back on, fulfill the request
                        if (messageThreadedChannelHook != null)
                        {
                            InitializeHookIfNeeded();

                            if (messageThreadedChannelHook.RequiresWork)
                            {
                                var callbackFrequency = messageThreadedChannelHook.CallbackFrequency;
                                // The frequency counts passes that need work. For example, 3 means
                                // the hook runs on every third such pass, about every 3 s plus
                                // work time. Values below 1 throw, which ends the worker, and the
                                // error is reported by Shutdown.
                                if (callbackFrequency < 1)
                                {
                                    throw new InvalidOperationException(
                                        "Expected a callback factor greater than or equal to 1, but was " +
                                        callbackFrequency);
                                }

                                // Advances only on passes where the hook reports RequiresWork.
                                callbackCount++;

                                if (callbackCount >= callbackFrequency)
                                {
                                    callbackCount = 0;
                                    messageThreadedChannelHook.DoBackgroundWork();
                                }
                            }
                        }
                    }

                    if (messageThreadDone.WaitOne(0))
                    {
                        break;
                    }

                    // The sleep is fixed, so one pass takes the work time plus 1000 ms.
                    Thread.Sleep(WorkerHeartBeat);
                }
            }
            catch (Exception e)
            {
                // The null check covers an event already closed and cleared by Shutdown or
                // Dispose.
                if (messageThreadDone != null)
                {
                    messageThreadDone.Set();
                }
                // Kept for Shutdown to raise. Dispose never raises it.
                exceptionHolder = e;
            }
        }

        private void StartIfPossible()
        {
            if (CanStart)
            {
                Start(StartTimeCount);
            }
        }

        private void InitializeHookIfNeeded()
        {
            if (!hookInitialized && (messageThreadedChannelHook != null))
            {
                messageThreadedChannelHook.Initialize();
                hookInitialized = true;
            }
        }

        private void ShutdownHookIfNeeded()
        {
            // Only a hook that was initialized is shut down. Its reference is then cleared, so
            // HasChannelHook turns false.
            if (hookInitialized && (messageThreadedChannelHook != null))
            {
                messageThreadedChannelHook.Shutdown();
                messageThreadedChannelHook = null;
                hookInitialized = false;
            }
        }

        private bool GracefulJoinBackgroundThread(int timeout)
        {
            // If messageThreadDone is null, it means we never initialized, so just return true
            if (messageThreadDone == null)
            {
                return true;
            }

            // The stop signal is set even when no thread object exists.
            messageThreadDone.Set();

            if (messageFiringThread == null)
            {
                return true;
            }

            // A thread that has already exited counts as a graceful join. Otherwise JoinAndRethrow
            // with the timeout in milliseconds decides.
            return !messageFiringThread.IsAlive || messageFiringThread.JoinAndRethrow(timeout);
        }

        private void CleanUpAutoResetEvent()
        {
            if (messageThreadDone != null)
            {
                messageThreadDone.Close();
                // Cleared so the second caller among Shutdown and Dispose skips the close.
                messageThreadDone = null;
            }
        }
    }
}
