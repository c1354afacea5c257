/*
 * Polls for inquire results on timers, with one timer per special tag. The constructor keeps only
 * task files that have inquire info and are not marked DoNotPoll, and groups them by special tag.
 * StartInquireTimers gives each group a timer set to the smallest polling interval of its files.
 * It also inquires every tag once right away, and each later tick passes the timer's tag to the
 * PerformInquire delegate. When results arrive, OnInquireFilesComplete copies the group's files
 * through the sandbox accessor and records the first failure for
 * ThrowInquireExceptionIfOneOccurred. StopInquireTimers and Dispose tear the timers down under the
 * same lock that StartInquireTimers uses.
 */
using Melmedex.Addins.Infrastructure.Exceptions;
using Melmedex.Addins.Infrastructure.Solving.Interfaces;
using Melmedex.Addins.Infrastructure.Solving.Sandboxing.TaskFiles;
using Melmedex.Addins.Infrastructure.Utilities;
using Melmedex.Core.Commands;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Threading;
using System.Timers;
using Timer = System.Timers.Timer;

namespace Melmedex.Addins.Infrastructure.Solving.Inquiring
{
    /// <summary>
    /// Performs inquire file polling for all non-file transfer job inquire files
    /// </summary>
    internal class FileInquirer : IDisposable
    {
        #region Fields

        /// <summary>
        /// Fallback interval in milliseconds, used when an overridden interval comes out as zero: 0
        /// seconds becomes 0 ms, which is then replaced by 250 ms.
        /// </summary>
        private const int DefaultLowestPollingInterval = 250;

        private readonly PerformInquire performInquire;
        private readonly OverridePollingInterval overridePollingInterval;
        /// <summary>
        /// Filled once in the constructor and never changed afterwards.
        /// </summary>
        private readonly List<TaskFileInfo> taskFileInfosToInquire;
        /// <summary>
        /// Guards the running flag, the Timer of each inquireJobs entry and the tag lookup in
        /// OnInquireFilesComplete.
        /// </summary>
        private readonly object inquireFilesLock = new object();

        private bool running;
        private bool disposed;

        /// <summary>
        /// Holds only the first failure from OnInquireFilesComplete and is never reset, so later
        /// calls to ThrowInquireExceptionIfOneOccurred see the same exception.
        /// </summary>
        private Exception inquireCompleteException;
        /// <summary>
        /// Counts timer callbacks currently inside OnInquireJobTimerElapsed; StopInquireTimers
        /// waits for it to reach zero.
        /// </summary>
        private long activeInquireStartersCounter;

        /// <summary>
        /// Keyed by special tag; the constructor replaces this initial empty dictionary.
        /// </summary>
        private readonly Dictionary<string, InquireJobInfo> inquireJobs = new Dictionary<string, InquireJobInfo>();
        private readonly ICopyInProgressFilesToWorkingDirectory inquireJobSandboxAccessor;

        #endregion

        /// <summary>
        /// Initializes a new instance of the <see cref="FileInquirer"/> class.
        /// </summary>
        /// <param name="taskFileInfoObjects">The task file info objects.</param>
        /// <param name="inquireJobSandboxAccessor">The inquire job sandbox accessor.</param>
        /// <param name="performInquire">The perform inquire.</param>
        /// <param name="overridePollingInterval">The override polling interval.</param>
        /// <exception cref="System.ArgumentNullException">
        /// taskFileInfoObjects
        /// or
        /// performInquire
        /// or
        /// overridePollingInterval
        /// or
        /// inquireJobSandboxAccessor
        /// </exception>
        internal FileInquirer(IEnumerable<TaskFileInfo> taskFileInfoObjects,
                              ICopyInProgressFilesToWorkingDirectory inquireJobSandboxAccessor,
                              PerformInquire performInquire,
                              OverridePollingInterval overridePollingInterval)
        {
            if (taskFileInfoObjects == null) throw new ArgumentNullException("taskFileInfoObjects");
            if (performInquire == null) throw new ArgumentNullException("performInquire");
            if (overridePollingInterval == null) throw new ArgumentNullException("overridePollingInterval");
            if (inquireJobSandboxAccessor == null) throw new ArgumentNullException("inquireJobSandboxAccessor");

            this.inquireJobSandboxAccessor = inquireJobSandboxAccessor;
            this.overridePollingInterval = overridePollingInterval;
            this.performInquire = performInquire;
            // Entries with no InquireFileInfo or with DoNotPoll set are dropped here, so they
            // never get a timer.
            taskFileInfosToInquire = new List<TaskFileInfo>(FunctionalOperations.Filter(
                t => t.InquireFileInfo != null && !t.InquireFileInfo.DoNotPoll,
                taskFileInfoObjects));

            // Because the filter already removed null InquireFileInfo, every group built here
            // holds at least one file.
            inquireJobs = BuildInquireJobsDictionary(taskFileInfosToInquire);
        }

        #region Properties

        /// <summary>
        /// Gets the number of inquire jobs.
        /// </summary>
        /// <value>The number of inquire jobs.</value>
        internal int NumberofInquireJobs
        {
            get
            {
                return inquireJobs.Count;
            }
        }

        /// <summary>
        /// Gets a count of the task file info to inquire.
        /// </summary>
        /// <value>The task file info to inquire.</value>
        internal int TaskFileInfosToInquireCount
        {
            get
            {
                return taskFileInfosToInquire.Count;
            }
        }

        #endregion

        #region Internal methods

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Stops the inquire timers.
        /// </summary>
        internal void StopInquireTimers()
        {
            // Holding the lock while stopping means a concurrent StartInquireTimers cannot create
            // timers halfway through the teardown.
            lock (inquireFilesLock)
            {
                if (!running)
                {
                    return;
                }

                if (inquireJobs.Count > 0)
                {

                    foreach (InquireJobInfo ijInfo in inquireJobs.Values)
                    {
                        // The timer is stopped, disposed and cleared, so a later
                        // StartInquireTimers creates fresh timers instead of reusing disposed
                        // ones.
                        ijInfo.Timer.Stop();
                        ijInfo.Timer.Dispose();
                        ijInfo.Timer = null;
                    }

                    // If we are in the middle of starting an inquire now, wait for that to finish before setting running to false.
                    while (Interlocked.Read(ref activeInquireStartersCounter) > 0)
                    {
                        // The thread sleeps in 10 ms steps while still holding inquireFilesLock,
                        // so any caller waiting on the lock is also held until in-flight callbacks
                        // finish.
                        Thread.Sleep(10);
                    }
                }

                // This is reached even when there are no jobs, so StartInquireTimers can run again
                // afterwards.
                running = false;
            }
        }

        /// <summary>
        /// Starts all of the timers associated with inquire files.  There is a
        /// different timer for each inquire type special tag.
        /// </summary>
        internal void StartInquireTimers()
        {
            // The tags are copied under the lock so that the immediate inquiries below can run
            // without holding it.
            var specialTags = new List<string>();

            lock (inquireFilesLock)
            {
                if (running)
                {
                    return;
                }

                foreach (InquireJobInfo ijInfo in inquireJobs.Values)
                {
                    if (ijInfo.FileInfoObjects.Count > 0)
                    {
                        // For example, if the overrides give 30 s and 5 s, these become 30000 ms
                        // and 5000 ms, and the timer ticks every 5000 ms; an override of 0 gives
                        // 250 ms.
                        int pollingInterval = DetermineLowestPollingIntervalConvertedToMilliseconds(
                                                ijInfo.FileInfoObjects,
                                                overridePollingInterval);

                        // The tag is taken from the first file, and every file in the group shares
                        // it because the groups are keyed by that tag.
                        ijInfo.Timer = new SpecialTaggedTimer(pollingInterval,
                                                              ijInfo.FileInfoObjects[0].InquireFileInfo.SpecialTag);
                        // System.Timers.Timer raises Elapsed on thread-pool threads and repeats by
                        // default, so callbacks can overlap each other and StopInquireTimers.
                        ijInfo.Timer.Elapsed += OnInquireJobTimerElapsed;
                        ijInfo.Timer.Start();
                    }
                }

                foreach (string specialTag in inquireJobs.Keys)
                {
                    specialTags.Add(specialTag);
                }

                // running is set before the immediate inquiries so that a concurrent Start returns
                // early instead of creating duplicate timers.
                running = true;
            }

            // Inquire each special tag once right away, so that a file that is already
            // available before the first tick of the timer isn't missed.
            foreach (string specialTag in specialTags)
            {
                InquireJob(specialTag);
            }
        }

        /// <summary>
        /// Looks up the tag's file list under the lock, then copies the files outside it. An
        /// unknown tag, a missing accessor or a copy failure is caught and stored instead of being
        /// thrown to the caller.
        /// </summary>
        internal void OnInquireFilesComplete(InquireCompletedEventArgs eventArgs, IFullContext context)
        {
            try
            {
                List<TaskFileInfo> taskFileInfoList;

                lock (inquireFilesLock)
                {
                    if (inquireJobs.ContainsKey(eventArgs.SpecialTag))
                    {
                        if (inquireJobSandboxAccessor == null)
                        {
                            throw new InvalidOperationException(
                                "We should have an instance of the sandbox accessor at this point");
                        }
                        taskFileInfoList = inquireJobs[eventArgs.SpecialTag].FileInfoObjects;
                    }
                    else
                    {
                        throw new InvalidOperationException(
                            string.Format(CultureInfo.InvariantCulture,
                                          "Inquire file complete callback called with an unknown special tag: {0}",
                                          eventArgs.SpecialTag));
                    }
                }

                // The copy runs outside inquireFilesLock, so slow file I/O does not block
                // StartInquireTimers or StopInquireTimers.
                inquireJobSandboxAccessor.CopyInProgressFilesToWorkingDirectory(taskFileInfoList, context);
            }
            catch (Exception exception)
            {
                // Keep the first exception that could occur due to some i/o problem copying the file
                if (inquireCompleteException == null)
                {
                    inquireCompleteException = exception;
                }
            }
        }

        /// <summary>
        /// Throws the inquire exception if one occurred.
        /// </summary>
        internal void ThrowInquireExceptionIfOneOccurred()
        {
            // The stored exception is wrapped as the inner exception of an InquireException;
            // whether it is actually raised is decided by
            // GeneralUtilities.ThrowExceptionIfDevelopmentEnvironment.
            if (inquireCompleteException != null)
            {
                //fail-fast: should only occur when there has been an unhandled error in inquireFile's worker thread.
                GeneralUtilities.ThrowExceptionIfDevelopmentEnvironment(new InquireException(
                    @"An exception occurred while inquiring for files", inquireCompleteException));

            }
        }

        #endregion

        #region Protected and Private methods

        /// <summary>
        /// Groups files by SpecialTag and keeps the input order within each group; entries without
        /// InquireFileInfo are skipped.
        /// </summary>
        protected static Dictionary<string, InquireJobInfo> BuildInquireJobsDictionary(IEnumerable<TaskFileInfo> taskFileInfosToInquire)
        {
            var inquireJobsDict = new Dictionary<string, InquireJobInfo>();
            foreach (TaskFileInfo taskFileInfo in taskFileInfosToInquire)
            {
                if (taskFileInfo.InquireFileInfo != null)
                {
                    if (inquireJobsDict.ContainsKey(taskFileInfo.InquireFileInfo.SpecialTag))
                    {
                        inquireJobsDict[taskFileInfo.InquireFileInfo.SpecialTag].FileInfoObjects.Add(taskFileInfo);
                    }
                    else
                    {
                        var ijInfo = new InquireJobInfo();
                        ijInfo.FileInfoObjects.Add(taskFileInfo);
                        inquireJobsDict.Add(taskFileInfo.InquireFileInfo.SpecialTag, ijInfo);
                    }
                }
            }

            return inquireJobsDict;
        }

        // Picks the lowest value and returns it
        protected static int DetermineLowestPollingInterval(IEnumerable<int> pollingIntervals)
        {
            // Folds with PickLowest starting from int.MaxValue, so any real interval replaces the
            // seed; for example, 5000, 250 and 30000 give 250.
            return FunctionalOperations.Reduce(PickLowest, pollingIntervals, int.MaxValue);
        }

        private static int PickLowest(int lowest, int current)
        {
            return current < lowest ? current : lowest;
        }

        /// <summary>
        /// The steps run in this order: each file's seconds value goes through the override, then
        /// seconds become milliseconds, zeros become 250, and the minimum is taken. Zero is
        /// replaced after conversion because the default is already in milliseconds.
        /// </summary>
        protected static int DetermineLowestPollingIntervalConvertedToMilliseconds(IEnumerable<TaskFileInfo> taskFileInfoList, OverridePollingInterval overridePollingInterval)
        {
            return DetermineLowestPollingInterval(
                     ReplaceZerosWithDefault(
                           ConvertPollingIntervalsToMilliseconds(
                                DeterminePollingIntervals(taskFileInfoList, overridePollingInterval))));
        }

        protected static IEnumerable<int> ConvertPollingIntervalsToMilliseconds(IEnumerable<int> intervals)
        {
            return FunctionalOperations.Map(i => i * 1000, intervals);
        }

        protected static IEnumerable<int> DeterminePollingIntervals(
            IEnumerable<TaskFileInfo> taskFileInfoList,
            OverridePollingInterval overridePollingInterval)
        {
            return DetermineOverriddenPollingIntervals(
                FunctionalOperations.MapWithTypeChange(
                    t => t.InquireFileInfo,
                    taskFileInfoList),
                overridePollingInterval);
        }

        protected static IEnumerable<int> DetermineOverriddenPollingIntervals(IEnumerable<InquireFileInfo> inquireFileInfoList, OverridePollingInterval overridePollingInterval)
        {
            // The override delegate receives each file's PollingIntervalInSeconds, and its result
            // is still treated as seconds.
            return FunctionalOperations.MapWithTypeChange(
                t => overridePollingInterval(t.PollingIntervalInSeconds),
                         inquireFileInfoList);
        }

        protected static IEnumerable<int> ReplaceZerosWithDefault(IEnumerable<int> internvals)
        {
            // Only an exact zero is replaced; every other value passes through unchanged.
            return FunctionalOperations.Map(i => i != 0 ? i : DefaultLowestPollingInterval, internvals);
        }

        /// <summary>
        /// StopInquireTimers runs only for an explicit Dispose and only the first time, while
        /// disposed is set on every path.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (!disposed)
                {
                    StopInquireTimers();
                }
            }

            disposed = true;
        }

        private void OnInquireJobTimerElapsed(object source, ElapsedEventArgs e)
        {
            // The counter goes up before any work starts, so a StopInquireTimers already waiting
            // will see this callback as in progress.
            Interlocked.Increment(ref activeInquireStartersCounter);
            try
            {
                // The cast holds because this handler is attached only to SpecialTaggedTimer
                // instances in StartInquireTimers.
                var timer = (SpecialTaggedTimer)source;
                InquireJob(timer.SpecialTag);
            }
            finally
            {
                Interlocked.Decrement(ref activeInquireStartersCounter);
            }
        }


        private void InquireJob(string specialTag)
        {
            performInquire(specialTag);
        }

        /// <summary>
        /// Used to associate a timer with its special tag
        /// </summary>
        private class SpecialTaggedTimer : Timer
        {
            /// <summary>
            /// The tag travels with the timer, so the single shared Elapsed handler knows which
            /// group fired.
            /// </summary>
            private readonly string specialTag;

            internal SpecialTaggedTimer(double interval, string specialTag): base(interval)
            {
                this.specialTag = specialTag;
            }

            internal string SpecialTag
            {
                get
                {
                    return specialTag;
                }
            }
        }

        #endregion


    }
}
