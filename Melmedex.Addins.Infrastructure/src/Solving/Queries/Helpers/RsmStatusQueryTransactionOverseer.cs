using System;
using System.Collections.Generic;
using System.Linq;
using Melmedex.Addins.Infrastructure.Events;
using Melmedex.Addins.Infrastructure.Solving.Interfaces;
using Melmedex.Addins.Infrastructure.Utilities;

namespace Melmedex.Addins.Infrastructure.Solving.Queries.Helpers
{
    /// <summary>
    /// Oversees the transactions that query the RSM scheduler about the data of a task.
    /// </summary>
    /// <remarks>
    /// <para>
    /// This class tracks which transactions are querying the RSM scheduler about the data
    /// associated with a task.  When a query completes, its transaction is cached so that
    /// later queries for the same task do not have to access RSM again.
    ///
    /// Transactions that have not completed are kept as background transactions and are
    /// reused by later queries of the same task.  If a task is purged from the caches while
    /// a query is still running, that query is tracked as a zombie and is ended when its
    /// context is released.
    /// </para>
    /// </remarks>
    internal static class RsmStatusQueryTransactionOverseer
    {
        /// <summary>
        /// Guards only the one-time event subscription, so it never contends with the cache lock
        /// taken by every query.
        /// </summary>
        private static readonly object SubscriptionLock = new object();
        /// <summary>
        /// Guards every dictionary and list below; all reads and writes of them happen under this
        /// lock.
        /// </summary>
        private static readonly object TransactionLock = new object();

        /// <summary>
        /// Task id to the contexts currently handed out and not yet released, each paired with its
        /// transaction.
        /// </summary>
        private static readonly Dictionary<string, TransactionContextList> ActiveTransactionContextDict
            = new Dictionary<string, TransactionContextList>();

        /// <summary>
        /// Contexts that were still active when their task was purged; their transactions are ended
        /// when the context is released, not at purge time.
        /// </summary>
        private static readonly Dictionary<string, TransactionContextList> ZombieTransactions
            = new Dictionary<string, TransactionContextList>();

        /// <summary>
        /// Unfinished transactions left behind by released contexts, handed in order to later
        /// queries of the same task instead of opening a new one.
        /// </summary>
        private static readonly Dictionary<string, Queue<IRsmQueryTransaction>> AvailableBackgroundTransactions
            = new Dictionary<string, Queue<IRsmQueryTransaction>>();

        /// <summary>
        /// At most one finished transaction per task id; the first completed one wins and later
        /// ones are only ended.
        /// </summary>
        private static readonly Dictionary<string, IRsmQueryTransaction> CompletedQueries
            = new Dictionary<string, IRsmQueryTransaction>();

        /// <summary>
        /// A task is queried only while it is listed here, unless it has never been activated at
        /// all.
        /// </summary>
        private static readonly List<string> ActiveTaskIds = new List<string>();
        /// <summary>
        /// Remembers which tasks have been activated since the last reset; only these can be
        /// refused for being inactive.
        /// </summary>
        private static readonly List<string> TaskIdsThatAllowActiveChecking = new List<string>();

        private static bool subscribed = false;

        /// <summary>
        /// The number of completed queries
        /// </summary>
        internal static int CompletedQueryCount
        {
            get { lock (TransactionLock) { return CompletedQueries.Count; } }
        }

        /// <summary>
        /// Gets the active task ids count.
        /// </summary>
        /// <value>The active task ids count.</value>
        internal static int ActiveTaskIdsCount
        {
            get { lock (TransactionLock) { return ActiveTaskIds.Count; } }
        }

        /// <summary>
        /// This method should only be used as a helper method for unit testing or
        /// for very rare circumstances when this needs to be manually cleared.
        /// </summary>
        internal static void ClearCaches()
        {
            lock (TransactionLock)
            {
                ActiveTransactionContextDict.Clear();
                AvailableBackgroundTransactions.Clear();
                ZombieTransactions.Clear();
                CompletedQueries.Clear();
                ActiveTaskIds.Clear();
                TaskIdsThatAllowActiveChecking.Clear();
            }
        }

        /// <summary>
        /// Activates the task id.
        /// </summary>
        /// <param name="taskId">The task id.</param>
        internal static void ActivateTaskId(string taskId)
        {
            // An empty id is rejected the same way as null.
            if (string.IsNullOrEmpty(taskId)) { throw new ArgumentNullException("taskId"); }

            lock (TransactionLock)
            {
                // Both lists stay free of duplicates, so activating twice is harmless.
                if (!ActiveTaskIds.Contains(taskId))
                {
                    ActiveTaskIds.Add(taskId);
                }

                if (!TaskIdsThatAllowActiveChecking.Contains(taskId))
                {
                    TaskIdsThatAllowActiveChecking.Add(taskId);
                }
            }
        }

        /// <summary>
        /// When a local solution directory is deleted, this call can be used to clear the available cache.
        /// </summary>
        /// <param name="taskId">The task id.</param>
        internal static void PurgeTaskIdFromCaches(string taskId)
        {
            // An empty id is rejected the same way as null.
            if (string.IsNullOrEmpty(taskId)) { throw new ArgumentNullException("taskId"); }

            lock (TransactionLock)
            {
                // Clean up all pending/active queries for this taskId.
                if (ActiveTransactionContextDict.ContainsKey(taskId))
                {
                    // Clean up zombie transactions.
                    if (ActiveTransactionContextDict[taskId].Count > 0)
                    {
                        // Contexts already handed out cannot be ended here because their callers
                        // still hold them; they are parked as zombies and their transactions end
                        // on release.
                        if (!ZombieTransactions.ContainsKey(taskId))
                        {
                            ZombieTransactions.Add(taskId, new TransactionContextList());
                        }

                        // Appends rather than replaces, so zombies from an earlier purge of the
                        // same id are kept.
                        ZombieTransactions[taskId].AddRange(ActiveTransactionContextDict[taskId]);
                    }

                    ActiveTransactionContextDict.Remove(taskId);
                }

                if (AvailableBackgroundTransactions.ContainsKey(taskId))
                {
                    // Parked background transactions have no holder, so they can be ended right
                    // away.
                    foreach (IRsmQueryTransaction transaction in AvailableBackgroundTransactions[taskId])
                    {
                        transaction.EndInvoke();
                    }

                    AvailableBackgroundTransactions.Remove(taskId);
                }

                // Clean up all cached results.
                if (CompletedQueries.ContainsKey(taskId))
                {
                    // Active task ids are left untouched, so a purged task can still be queried
                    // again and starts from scratch.
                    CompletedQueries.Remove(taskId);
                }
            }
        }

        /// <summary>
        /// Removes the active task id.
        /// </summary>
        /// <param name="taskId">The task id.</param>
        internal static void RemoveActiveTaskId(string taskId)
        {
            lock (TransactionLock)
            {
                // Only the active list is cleared; the task stays in the checking list, so later
                // checking queries get a non-activated context.
                if (ActiveTaskIds.Contains(taskId))
                {
                    ActiveTaskIds.Remove(taskId);
                }
            }
        }

        /// <summary>
        /// Gets the active transaction count for a task id.
        /// </summary>
        /// <param name="taskId">The task id.</param>
        /// <returns>count</returns>
        internal static int GetActiveTransactionCountForTaskId(string taskId)
        {
            lock (TransactionLock)
            {
                if (ActiveTransactionContextDict.ContainsKey(taskId))
                {
                    return ActiveTransactionContextDict[taskId].Count;
                }
            }

            return 0;
        }

        /// <summary>
        /// Gets the available transaction count for a task id.
        /// </summary>
        /// <param name="taskId">The task id.</param>
        /// <returns>count</returns>
        internal static int GetAvailableTransactionCountForTaskId(string taskId)
        {
            lock (TransactionLock)
            {
                if (AvailableBackgroundTransactions.ContainsKey(taskId))
                {
                    return AvailableBackgroundTransactions[taskId].Count;
                }
            }

            return 0;
        }

        /// <summary>
        /// Gets the completed data for task id.
        /// </summary>
        /// <typeparam name="T">The type.</typeparam>
        /// <param name="taskId">The task id.</param>
        /// <returns>cached value</returns>
        internal static T GetCompletedDataForTaskId<T>(string taskId)
        {
            lock (TransactionLock)
            {
                // The cast throws if T does not match the type of the cached data.
                if (CompletedQueries.ContainsKey(taskId))
                {
                    // ReSharper disable once SuspiciousTypeConversion.Global
                    return (T)CompletedQueries[taskId].DataAsObject;
                }
            }

            // Returns default(T) both when nothing is cached and when the cached data itself is
            // the default.
            return default(T);
        }

        /// <summary>
        /// Determines whether [is task id completed].
        /// </summary>
        /// <param name="taskId">The task id.</param>
        /// <returns>
        /// 	<c>true</c> if [is task id completed] [the specified task id]; otherwise, <c>false</c>.
        /// </returns>
        internal static bool DoesTaskIdExistInCaches(string taskId)
        {
            lock (TransactionLock)
            {
                if (ActiveTransactionContextDict.ContainsKey(taskId))
                {
                    return true;
                }

                if (AvailableBackgroundTransactions.ContainsKey(taskId))
                {
                    return true;
                }

                // Zombies count as present, so a purged task still reports true until all its
                // outstanding contexts are released.
                if (ZombieTransactions.ContainsKey(taskId))
                {
                    return true;
                }

                if (CompletedQueries.ContainsKey(taskId))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Performs the job token info query.
        /// </summary>
        /// <param name="taskId">The task identifier.</param>
        /// <param name="query">The query.</param>
        internal static bool PerformJobTokenInfoQuery(string taskId, InvokeQuery<JobTokenInfo> query)
        {
            // Creates a new status transaction only when no parked background transaction exists
            // for this task.
            return PerformQuery(taskId,
                                query,
                                id => new RsmStatusQueryTransaction(id));
        }

        /// <summary>
        /// Subscribes to project events.
        /// </summary>
        internal static void SubscribeToProjectEvents()
        {
            lock (SubscriptionLock)
            {
                // Subscribe only once.
                if (!subscribed)
                {
                    // The three events end any queries still running, so every task id must be
                    // activated again before it is queried.
                    FrameworkEvents events = FrameworkEvents.Instance;

                    // When this occurs, any task ids that were not completed are now cancelled.  So, do
                    // not try to query them until they are again marked as active.
                    events.AllUpdatesCompleted += RemoveAllActiveTaskIds;
                    events.ProjectReplaced += RemoveAllActiveTaskIds;
                    events.SessionExiting += RemoveAllActiveTaskIds;
                    subscribed = true;
                }
            }
        }

        /// <summary>
        /// Performs the specific query
        /// </summary>
        /// <param name="query">The query.</param>
        /// <param name="transactionCreator">The function that will create a transaction from the task id.</param>
        internal static bool PerformQuery<T>(string taskId,
                                      InvokeQuery<T> query,
                                      CreateTransaction<T> transactionCreator)
        {
            // Reuses parked transactions and refuses tasks that were activated and then
            // deactivated.
            TransactionOverseerContext<T> transactionContext = GetCachedData(taskId, transactionCreator, true, true);
            // A non-activated context is handed back without a release; the query is skipped and
            // reported as successful.
            if (transactionContext is NonActivatedTransactionContext<T>)
            {
                // The query isn't active because it hasn't started.
                // Which is ok.
                return true;
            }

            // Filled in by the last GetData call the query makes through the delegate; stays false
            // if it never reads data.
            bool wasTransactionFinishedWhenDataLastAccessed = false;
            GetTransactionData<T> getTransactionData = () => 
                                                           transactionContext.GetData(out wasTransactionFinishedWhenDataLastAccessed);
            bool successfulQuery = false;
            try
            {
                // The query receives the context and the delegate and decides success; the context
                // is released even if this throws.
                successfulQuery = query.Invoke(taskId, transactionContext, getTransactionData);
            }
            finally
            {
                // The release result replaces the query's result, and the release also decides
                // whether the transaction is cached, ended or parked.
                successfulQuery = transactionContext.ReleaseContext(successfulQuery, 
                                                                    wasTransactionFinishedWhenDataLastAccessed);
            }

            return successfulQuery;
        }

        /// <summary>
        /// Gets the cached job token info.
        /// </summary>
        /// <param name="taskId">The task identifier.</param>
        /// <returns></returns>
        internal static TransactionOverseerContext<JobTokenInfo> GetCachedJobTokenInfo(string taskId)
        {
            // The creator ignores its argument and captures taskId; both are the same value here.
            return GetCachedData(taskId, id => new RsmStatusQueryTransaction(taskId));
        }

        internal static void BeginNewGetCachedJobTokenInfo(string taskId)
        {
            // The creator ignores its argument and captures taskId; both are the same value here.
            BeginNewGetCachedData(taskId, id => new RsmStatusQueryTransaction(taskId));
        }

        internal static TransactionOverseerContext<T> GetCachedData<T>(string taskId, 
                                                                       CreateTransaction<T> transactionCreator)
        {
            // No active checking: this path is served even for tasks that were deactivated.
            return GetCachedData(taskId, transactionCreator, true, false);
        }

        internal static void BeginNewGetCachedData<T>(string taskId, CreateTransaction<T> transactionCreator)
        {
            // Always creates and starts a fresh transaction, then parks it at once as a background
            // transaction for a later query to pick up.
            GetCachedData(taskId, transactionCreator, false, false).ReleaseContext(false, false);
        }

        private static TransactionOverseerContext<T> GetCachedData<T>(string taskId, 
                                                                       CreateTransaction<T> transactionCreator,
                                                                       bool allowAvailable,
                                                                       bool allowActiveChecking)
        {
            // Checked before the lock so invalid arguments fail without touching the caches.
            if (transactionCreator == null) { throw new ArgumentNullException("transactionCreator"); }
            if (string.IsNullOrEmpty(taskId)) { throw new ArgumentNullException("taskId"); }
            KeyValuePair<TransactionOverseerContext<T>, 
                BaseRsmStatusQueryTransaction<T>> transactionProperties;
            // Set only when a new transaction is created; reused background transactions are
            // already running.
            bool createNewTransaction = false;

            lock (TransactionLock)
            {
                // All task ids with queried should be in the list, but if the job has been cancelled
                // remove it from the list so never query it.
                if (!ActiveTaskIds.Contains(taskId) &
                    (allowActiveChecking && TaskIdsThatAllowActiveChecking.Contains(taskId)))
                {
                    // This will make the search return quickly if the job status querying
                    // was cancelled.  In place of a transaction, a non-activated context is returned.
                    transactionProperties = new KeyValuePair<TransactionOverseerContext<T>, 
                        BaseRsmStatusQueryTransaction<T>>
                        (CreateNewNonActivatedTransactionContext<T>(taskId), null);
                }
                else if (IsBackgroundTransactionAvailable(taskId) & allowAvailable)
                {
                    // The cast assumes everything queued under this id was made for the same T.
                    transactionProperties = CreateActiveContext(taskId, id => (BaseRsmStatusQueryTransaction<T>)AvailableBackgroundTransactions[id].Dequeue());
                }
                else
                {
                    transactionProperties = CreateActiveContext(taskId, transactionCreator);
                    // The new context is already registered as active before it starts, so a purge
                    // that arrives before BeginInvoke makes it a zombie.
                    createNewTransaction = true;
                }
            }

            // BeginInvoke may be slow or block when the job manager cannot be reached, so it runs
            // outside the lock.
            if (createNewTransaction)
            {
                // Start the new transaction outside of the lock.
                transactionProperties.Value.BeginInvoke();
            }
            return transactionProperties.Key;
        }

        /// <summary>
        /// Determines if an available task is available.
        /// </summary>
        /// <param name="taskId">taskid</param>
        private static bool IsBackgroundTransactionAvailable(string taskId)
        {
            // A queue may exist but be empty after earlier dequeues.
            return AvailableBackgroundTransactions.ContainsKey(taskId) && AvailableBackgroundTransactions[taskId].Count > 0;
        }

        private static KeyValuePair<TransactionOverseerContext<T>, 
            BaseRsmStatusQueryTransaction<T>> CreateActiveContext<T>(string taskId, 
                                                                     CreateTransaction<T> transactionCreator)
        {
            // Create transaction && Create context.
            BaseRsmStatusQueryTransaction<T> queryTransaction = transactionCreator.Invoke(taskId);
            // Throws while the cache lock is held, before the context is registered.
            if (queryTransaction == null) { throw new ArgumentException("transactionCreator cannot return null"); }

            TransactionOverseerContext<T> transactionContext = CreateNewTransactionContext(taskId, 
                                                                                                queryTransaction);
            return ActivateTransactionContext(transactionContext, queryTransaction);
        }

        private static TransactionOverseerContext<T> CreateNewTransactionContext<T>(string taskId, 
                                                                                     BaseRsmStatusQueryTransaction<T> queryTransaction)
        {
            return new TransactionOverseerContext<T>(taskId, queryTransaction, ReleaseContext, GetBestDataForTransactionContext);
        }

        private static TransactionOverseerContext<T> CreateNewNonActivatedTransactionContext<T>(string taskId)
        {
            return new NonActivatedTransactionContext<T>(taskId, ReleaseContext, GetBestDataForTransactionContext);
        }

        private static KeyValuePair<TransactionOverseerContext<T>, 
            BaseRsmStatusQueryTransaction<T>> ActivateTransactionContext<T>(TransactionOverseerContext<T> transactionContext, 
                                                                            BaseRsmStatusQueryTransaction<T> transaction)
        {
            if (!ActiveTransactionContextDict.ContainsKey(transactionContext.TaskId))
            {
                ActiveTransactionContextDict.Add(transactionContext.TaskId, 
                                                 new TransactionContextList());
            }
            // Same context and transaction pair are later found by reference in
            // RemoveAndReturnTransaction.
            ActiveTransactionContextDict[transactionContext.TaskId].Add(transactionContext, transaction);
            return new KeyValuePair<TransactionOverseerContext<T>,
                                    BaseRsmStatusQueryTransaction<T>>(transactionContext, 
                                                                      transaction);
        }

        private static T GetBestDataForTransactionContext<T>(TransactionOverseerContext<T> currentTransactionContext, 
                                                             BaseRsmStatusQueryTransaction<T> queryTransaction,
                                                             out bool finished)
        {
            lock (TransactionLock)
            {
                // Before its own transaction finishes, a context falls back to a result another
                // transaction already finished for the same task.
                if (!currentTransactionContext.IsTransactionComplete)
                {
                    if (CompletedQueries.ContainsKey(currentTransactionContext.TaskId))
                    {
                        finished = true;
                        return (T)CompletedQueries[currentTransactionContext.TaskId].DataAsObject;  
                    }
                    
                    // Neither source has data yet; callers get default(T) and finished stays
                    // false.
                    finished = false;
                    return default(T);
                }
            }

            // Outside the lock: once complete, the transaction's own data is read directly.
            finished = true;
            return queryTransaction.Data;
        }

        /// <summary>
        /// Releases the transaction of the context if the context is a zombie.
        /// </summary>
        /// <param name="transactionContext">transaction cache</param>
        /// <returns></returns>
        private static bool CheckAndReleaseZombie(TransactionOverseerContextBase transactionContext)
        {
            // Called with TransactionLock held by ReleaseContext.
            if (!ZombieTransactions.ContainsKey(transactionContext.TaskId)) {return false;}
            if (!ZombieTransactions[transactionContext.TaskId].Contains(transactionContext)) {return false;}

            IRsmQueryTransaction transaction = ZombieTransactions[transactionContext.TaskId].RemoveAndReturnTransaction(transactionContext);
            if (ZombieTransactions[transactionContext.TaskId].Count == 0)
            {
                ZombieTransactions.Remove(transactionContext.TaskId);
            }

            // A zombie's result is never cached or parked; the caller's isComplete is only passed
            // back.
            transaction.EndInvoke();
            return true;
        }

        private static bool ReleaseContext(TransactionOverseerContextBase transactionContext, 
                                           bool isComplete, 
                                           bool wasFinishedData)
        {
            lock (TransactionLock)
            {
                // Check to see if zombie and if so release it and move on...skip other stuff
                if (CheckAndReleaseZombie(transactionContext)) {return isComplete;}

                // Part 1: Remove the context from active set
                if (!ActiveTransactionContextDict.ContainsKey(transactionContext.TaskId) ||
                    ActiveTransactionContextDict[transactionContext.TaskId].Count == 0)
                {
                    // Also reached when the task was cleared by ClearCaches while the context was
                    // still held.
                    throw new InvalidOperationException("The transaction context has already been released");
                }

                IRsmQueryTransaction transaction = ActiveTransactionContextDict[transactionContext.TaskId].RemoveAndReturnTransaction(transactionContext);
                if (ActiveTransactionContextDict[transactionContext.TaskId].Count == 0)
                {
                    ActiveTransactionContextDict.Remove(transactionContext.TaskId);
                }

                // Part 2 if finished remove all extra background transactions and remove from active sets
                if (isComplete)
                {
                    // If it is complete, move the query transaction to the completed list.
                    if (!CompletedQueries.ContainsKey(transaction.TaskId))
                    {
                        // A completed transaction ends but stays cached as the task's answer; a
                        // later duplicate does not replace it.
                        CompletedQueries.Add(transaction.TaskId, transaction);    
                    }
                    transaction.EndInvoke();
                }
                else if (wasFinishedData)
                {
                    // The query failed on finished data, so drop the cached result.
                    if (CompletedQueries.ContainsKey(transaction.TaskId))
                    {
                        CompletedQueries.Remove(transaction.TaskId);    
                    }
                    transaction.EndInvoke();
                }
                else
                {
                    // Part 3: This should be becoming a background transaction and should be serviceable later
                    if (!AvailableBackgroundTransactions.ContainsKey(transaction.TaskId))
                    {
                        AvailableBackgroundTransactions.Add(transaction.TaskId,
                                                            new Queue<IRsmQueryTransaction>());
                    }
                    // An unfinished transaction stays open so later queries of the same task can
                    // reuse it instead of connecting again.
                    AvailableBackgroundTransactions[transaction.TaskId].Enqueue(transaction);
                }

                return isComplete;
            }
        }

        private static void RemoveAllActiveTaskIds(object sender, FrameworkEventArgs e)
        {
            lock (TransactionLock)
            {
                // The checking list is kept, so after these events tasks that were activated are
                // not queried again until they are reactivated.
                ActiveTaskIds.Clear();
            }
        }
    }
}
