/*
 * Wraps a background thread whose body is the subclass's DoRun, so that an exception thrown on
 * that thread is captured and rethrown on the thread that joins it. Run catches any exception,
 * stores it under exceptionLock and calls DoAdditionalHandlingUponException inside the same lock.
 * JoinAndRethrow waits for the thread and then throws the stored exception. Start, join and abort
 * go through protected virtual hooks that subclasses can override.
 */
using System;
using System.Threading;

namespace Melmedex.Addins.Infrastructure.Threading.Base
{
    public abstract class WorkbenchThreadBase
    {
        private readonly Thread thread;
        private Exception runtimeException;
        private readonly object exceptionLock = new object();
        protected abstract void DoRun(object parameter);

        protected WorkbenchThreadBase()
            : this(ThreadPriority.Normal)        
        {
        }

        protected WorkbenchThreadBase(ThreadPriority priority)
        {
            // Passing Run rather than DoRun puts DoRun inside Run's catch; being a background
            // thread, it does not keep the process alive.
            thread = new Thread(Run);
            thread.IsBackground = true;
            thread.Priority = priority;
        }

        public string Name
        {
            get { return Thread.Name; }
            set { Thread.Name = value; }
        }

        public bool IsBackground
        {
            get { return Thread.IsBackground; }
            set { Thread.IsBackground = value; }
        }

        public ThreadPriority Priority
        {
            get { return thread.Priority; }
            set { thread.Priority = value; }
        }

        public bool IsAlive
        {
            get { return Thread.IsAlive; }
        }

        public int ManagedThreadId
        {
            get { return Thread.ManagedThreadId; }
        }

        public ThreadState ThreadState
        {
            get { return Thread.ThreadState; }
        }

        protected Thread Thread
        {
            get { return thread; }
        }
        
        public void Start(object runParameter)
        {            
            DoStart(runParameter);
        }
        
        public void Start()
        {
            DoStartWithNull();
        }

        /// <summary>
        /// The finally block checks for a stored exception even when DoJoin throws, and a stored
        /// exception replaces both that failure and the join result. After a timeout the thread may
        /// still be running, so an empty check does not rule out a later exception.
        /// </summary>
        public bool JoinAndRethrow(int timeout)
        {
            bool joinSuccess = false;
            try
            {
                joinSuccess = DoJoin(timeout);
            }
            finally
            {
                lock (exceptionLock)
                {
                    if (runtimeException != null)
                    {
                        throw runtimeException;
                    }
                }
            }
            
            return joinSuccess;
        }

        public void JoinAndRethrow()
        {
            DoJoin();

            // Without a timeout the thread has finished, so the check sees any exception DoRun
            // threw.
            lock (exceptionLock)
            {
                if (runtimeException != null)
                {
                    throw runtimeException;
                }
            }
        }

        public void Abort()
        {
            DoAbort();
        }

        /// <summary>
        /// Lets a subclass record an exception for JoinAndRethrow to throw; a later call or a
        /// failure in Run overwrites it, so only the last is kept.
        /// </summary>
        protected void SetRuntimeException(Exception exception)
        {
            lock (exceptionLock)
            {
                runtimeException = exception;
            }
        }
        
        protected virtual void DoAbort()
        {
            Thread.Abort();
        }
        
        protected virtual void DoJoin()
        {
            Thread.Join();
        }

        protected virtual bool DoJoin(int timeout)
        {
            return Thread.Join(timeout);
        }
      
        protected virtual void DoStart(object runParameter)
        {
            Thread.Start(runParameter);
        }
                
        protected virtual void DoStartWithNull()
        {
            Thread.Start();
        }

        protected virtual void DoAdditionalHandlingUponException(Exception threadException)
        {
            // Nothing, but subclasses may override.
        }

        private void Run(object parameter)
        {
            try
            {
                DoRun(parameter);            
            }
            catch (Exception threadException)
            {
                lock (exceptionLock)
                {
                    runtimeException = threadException;
                    // Runs under exceptionLock, so an override that blocks also delays
                    // JoinAndRethrow's check.
                    DoAdditionalHandlingUponException(threadException);
                }
            }
        }
    }
}
