using System;
using Melmedex.Addins.Infrastructure.Solving.Interfaces;

namespace Melmedex.Addins.Infrastructure.Solving.Queries.Helpers
{
    /// <summary>
    /// Runs DoGetData once on a thread-pool thread via a delegate's BeginInvoke, and lets callers
    /// poll for completion and then collect the result. BeginInvoke must come before EndInvoke,
    /// because EndInvoke reads invokedParse and invokeResult, which only DoBeginInvoke sets.
    /// </summary>
    internal abstract class BaseRsmStatusQueryTransaction<T> : IRsmQueryTransaction
    {
        #region Fields

        /// <summary>
        /// Guards invokedParse, invokeResult and endInvokeCalled. It is separate from dataLock so
        /// status polling never blocks behind a running DoGetData.
        /// </summary>
        private readonly object invokeLock = new object();

        /// <summary>
        /// Held for the whole of DoGetData, so a read of Data waits until a running fetch has
        /// stored its result.
        /// </summary>
        private readonly object dataLock = new object();

        private readonly string taskId;

        private GetDataOperation invokedParse;

        private IAsyncResult invokeResult;

        private T resultData;

        private bool endInvokeCalled;

        #endregion

        #region Constructors

        internal BaseRsmStatusQueryTransaction(string taskId)
        {
            this.taskId = taskId;
        }

        #endregion

        #region Properties

        /// <summary>
        /// The task Id
        /// </summary>
        public string TaskId { get { return taskId; } }

        /// <summary>
        /// Gets the data result as an object 
        /// </summary>
        public object DataAsObject
        {
            get
            {
                return Data;
            }
        }

        /// <summary>
        /// Is the transaction complete? True if so.
        /// </summary>
        public bool IsTransactionComplete
        {
            get
            {
                lock (invokeLock)
                {
                    // Before BeginInvoke there is no async result, so the transaction counts as
                    // not complete instead of throwing.
                    if (invokeResult == null)
                    {
                        return false;
                    }

                    return invokeResult.IsCompleted;
                }
            }
        }

        /// <summary>
        /// Has the EndInvoke method been successfully called?
        /// </summary>
        public bool EndInvokeCalled
        {
            get
            {
                lock (invokeLock)
                {
                    return endInvokeCalled;
                }
            }
        }

        /// <summary>
        /// Gets the data result.
        /// </summary>
        internal T Data
        {
            get
            {
                lock (dataLock)
                {
                    return resultData;
                }
            }
        }

        #endregion

        #region Interface IRsmQueryTransaction

        /// <summary>
        /// Launches an asynchronous operation to retreive data from RSM
        /// </summary>
        public void BeginInvoke()
        {
            lock (invokeLock)
            {
                // Calling this twice replaces invokeResult, and the first operation can then no
                // longer be ended.
                DoBeginInvoke();
            }
        }

        /// <summary>
        /// Waits for the result and fills the data result.
        /// </summary>
        public void EndInvoke()
        {
            lock (invokeLock)
            {
                // Holding invokeLock here blocks IsTransactionComplete and EndInvokeCalled until
                // the background fetch finishes.
                DoEndInvoke();
            }
        }

        #endregion

        #region Protected Methods

        /// <summary>
        /// Launches an asynchronous operation to retreive data from RSM
        /// </summary>
        protected virtual void DoBeginInvoke()
        {
            invokedParse = GetData;
            invokeResult = invokedParse.BeginInvoke(null, null);
        }

        /// <summary>
        /// Waits for the result and fills the data result.
        /// </summary>
        protected virtual void DoEndInvoke()
        {
            // Blocks until GetData returns and rethrows any exception raised by DoGetData. In that
            // case endInvokeCalled stays false.
            invokedParse.EndInvoke(invokeResult);
            endInvokeCalled = true;
        }

        protected abstract T DoGetData();

        #endregion

        #region Privates Methods

        private void GetData()
        {
            lock (dataLock)
            {
                // This runs on the background thread; an exception leaves resultData at its
                // default value.
                resultData = DoGetData();
            }
        }

        #endregion

        protected delegate void GetDataOperation();
    }
}
