/*
 * Runs a worker loop that calls the subclass's DoPollingWork repeatedly, sleeping PollingInterval
 * milliseconds between calls, until the work returns false or Stop is called. A ManualResetEvent
 * marks the loop as finished. It is set by Stop, by a false result and by the loop's finally
 * block, then closed and set to null once the thread is joined, so null also reads as finished.
 * The doneLock guards that event and pollingIntervalLock guards the interval. Callers stop with
 * Stop, then either wait with WaitUntilStopped or join with StopAndJoin or Dispose.
 */
using System;
using System.Threading;

namespace Melmedex.Addins.Infrastructure.Threading.Base
{

    public abstract class PollingThreadBase : WorkbenchThreadBase, IDisposable
    {

        private int pollInterval;
        private ManualResetEvent pollingThreadDone;
        private bool disposed;

        private readonly object pollingIntervalLock = new Object();
        private readonly object doneLock = new Object();

        protected PollingThreadBase(int pollingInterval)
            : base()
        {
            // Negative intervals are rejected; zero passes and gives a loop with no timed pause.
            if (pollingInterval < 0)
            {
                throw new ArgumentException("The polling interval must be greater than 0, but was : " + pollingInterval);
            }
            this.pollInterval = pollingInterval;
            this.pollingThreadDone = new ManualResetEvent(false);
        }

        public int PollingInterval
        {
            get { return pollInterval; }
        }

        public bool IsPollingFinished
        {
            get
            {
                lock (doneLock)
                {
                    // Null means DoJoin has already closed and cleared the event, so the thread is
                    // over.
                    if (pollingThreadDone == null)
                    {
                        return true;
                    }
                    return pollingThreadDone.WaitOne(0);
                }
            }
        }

        public void ChangePollingInterval(int newPollingInterval)
        {
            if (newPollingInterval < 0)
            {
                throw new ArgumentException("The polling interval must be greater than 0, but was : " + newPollingInterval);
            }

            // DoRun holds this lock for its whole sleep, so a change blocks until the current
            // pause ends and applies from the next cycle.
            lock (pollingIntervalLock)
            {
                pollInterval = newPollingInterval;
            }
        }

        public void Stop()
        {
            lock (doneLock)
            {
                // Stop does nothing after a join or an earlier stop.
                if (pollingThreadDone == null ||
                    pollingThreadDone.WaitOne(0))
                {
                    return;
                }

                pollingThreadDone.Set();
            }
        }

        public void WaitUntilStopped()
        {
            while (!IsPollingFinished)
            {
                // Waiting this way never joins the thread, so the event stays open until a join
                // happens.
                System.Threading.Thread.Sleep(10);
            }
        }

        public void StopAndWait()
        {
            Stop();
            WaitUntilStopped();
        }

        public void StopAndJoin()
        {
            Stop();
            JoinAndRethrow();
        }

        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected override void DoRun(object parameter)
        {
            try
            {
                bool doneValue;
                do
                {
                    // A false result ends polling at once, without a final sleep.
                    doneValue = DoPollingWork(parameter);
                    lock (this.doneLock)
                    {
                        if (!doneValue)
                        {
                            this.pollingThreadDone.Set();
                            break;
                        }
                        if (this.pollingThreadDone.WaitOne(0))
                        {
                            break;
                        }
                    }
                    // Stop cannot cut this sleep short: with an interval of 100, a Stop issued
                    // just after the sleep begins is only seen about 100 ms later, at the check
                    // below.
                    lock (this.pollingIntervalLock)
                    {
                        System.Threading.Thread.Sleep(this.pollInterval);
                    }
                    lock (this.doneLock)
                    {
                        if (this.pollingThreadDone.WaitOne(0))
                        {
                            break;
                        }
                    }
                } while (doneValue);
            }
            finally
            {
                lock (this.doneLock)
                {
                    // The event is set even when DoPollingWork throws, so IsPollingFinished turns
                    // true and WaitUntilStopped returns.
                    this.pollingThreadDone.Set();
                }
            }
        }

        protected virtual void Dispose(bool disposing)
        {
            if (disposing && !this.disposed)
            {
                bool notJoined;
                lock (this.doneLock)
                {
                    // A non-null event means the thread has not been joined yet, so disposing
                    // joins it through JoinAndRethrow.
                    notJoined = this.pollingThreadDone != null;
                }
                if (notJoined)
                {
                    this.JoinAndRethrow();
                }
            }
            this.disposed = true;
        }

        protected abstract bool DoPollingWork(object parameter);

        protected override void DoJoin()
        {
            lock (this.doneLock)
            {
                // A second join is refused, because the event is closed and cleared after the
                // first one.
                if (this.pollingThreadDone == null)
                {
                    throw new InvalidOperationException("The thread has already been joined.");
                }
            }
            base.DoJoin();
            lock (this.doneLock)
            {
                this.pollingThreadDone.Close();
                this.pollingThreadDone = null;
            }
        }

    }
}
