using System;
using System.Collections.Generic;
using Melmedex.Core.Events;
using Melmedex.Core.Locale;
using Melmedex.Core.Messaging;

namespace Melmedex.Addins.Infrastructure.Solving.Queries.Helpers
{
    /// <summary>
    /// Static Helpter class to deal with the RsmStatusQuery operation.
    /// </summary>
    internal static class RsmStatusQueryHelper
    {
        #region Fields

        /// <summary>
        /// Lock the Dictionary for cross-thread safety.
        /// </summary>
        private static readonly Dictionary<string, string> DialogDisplayedForTaskIds = new Dictionary<string, string>();

        /// <summary>
        /// Lock the list for cross-thread safety.
        /// </summary>
        private static readonly List<string> ResumedTaskIds = new List<string>();

        #endregion

        #region Internal Methods

        /// <summary>
        /// Clear the static cache of TaskIds.
        /// </summary>
        internal static void Clear()
        {
            lock (RsmStatusQueryHelper.DialogDisplayedForTaskIds)
            {
                RsmStatusQueryHelper.DialogDisplayedForTaskIds.Clear();
            }
            lock (RsmStatusQueryHelper.ResumedTaskIds)
            {
                RsmStatusQueryHelper.ResumedTaskIds.Clear();
            }
        }

        /// <summary>
        /// Flag the task Id as having had the 'Cluster Configuration not available' dialog displayed for it.
        /// This will prevent re-displaying of the dialog.  The TaskId will be removed from this cache when
        /// the Status returns complete.
        /// </summary>
        /// <param name="taskId">The taskId.</param>
        /// <param name="clusterConfiguration">The cluster Configuration.</param>
        internal static void DialogDisplayedForTaskId(string taskId, string clusterConfiguration)
        {
            // The empty string is rejected too, even though the exception type names only null.
            if (String.IsNullOrEmpty(taskId))
            {
                throw new System.ArgumentNullException("taskId");
            }

            if (String.IsNullOrEmpty(clusterConfiguration))
            {
                throw new System.ArgumentNullException("clusterConfiguration");
            }

            lock (RsmStatusQueryHelper.DialogDisplayedForTaskIds)
            {
                // A task id already recorded is ignored, so the warning appears at most once per
                // task until the id is purged.
                if (DialogDisplayedForTaskIds.ContainsKey(taskId))
                {
                    return;
                }

                // Only one warning is shown per unavailable Solve Manager. For example, if tasks A
                // and B both use configuration X, only A's query shows the dialog.
                bool displayDialog = true;
                foreach (string clusterConfigurationIter in DialogDisplayedForTaskIds.Values)
                {
                    if (clusterConfiguration == clusterConfigurationIter)
                    {
                        // We already displayed this dialog for this cluster configuration but for another task.  Don't
                        // display it again for this TaskId (but keep track of the task Id to not have to check again).
                        displayDialog = false;
                        break;
                    }
                }

                // The id is recorded even when the dialog is suppressed, so the scan of values is
                // not repeated for it.
                DialogDisplayedForTaskIds.Add(taskId, clusterConfiguration);
                if(displayDialog)
                {
                    string message = Message.Format("The Solve Manager {0} is not available.  You will not be able to reconnect the background task until it becomes available.", clusterConfiguration);
                    // This is published synchronously while the dictionary lock is still held.
                    // Other threads calling into this cache wait until the message handling
                    // returns.
                    DisplayDialog(message);
                }
            }
        }

        /// <summary>
        /// The status came back complete or abnormal so the task Id should be removed from caches.
        /// </summary>
        /// <param name="taskId">The task id that had its status status complete.</param>
        internal static void PurgeTaskIdFromCaches(string taskId)
        {
            if (String.IsNullOrEmpty(taskId))
            {
                throw new System.ArgumentNullException("taskId");
            }

            // Each cache is cleared under its own lock, so the two removals are not atomic with
            // respect to each other.
            RemoveTaskIdFromDisplayCache(taskId);
            RemoveTaskIdFromResumedTaskIdCache(taskId);
        }

        /// <summary>
        /// Add a resumed Task Id to the cache.
        /// </summary>
        /// <param name="taskId">The taskId</param>
        internal static void AddResumedTaskId(string taskId)
        {
            if (String.IsNullOrEmpty(taskId))
            {
                throw new System.ArgumentNullException("taskId");
            }

            // A list is used rather than a set, so Contains is a linear scan. Duplicates are
            // rejected explicitly below.
            lock (RsmStatusQueryHelper.ResumedTaskIds)
            {
                if (RsmStatusQueryHelper.ResumedTaskIds.Contains(taskId))
                {
                    // Marking the same id as resumed twice is treated as a caller error.
                    throw new System.ArgumentException("The taskId has already been flagged as resumed : " + taskId);
                }

                RsmStatusQueryHelper.ResumedTaskIds.Add(taskId);
            }
        }

        /// <summary>
        /// Return true if the taskId was already resumed.
        /// </summary>
        /// <param name="taskId">The taskId.</param>
        /// <returns>True if the taskId was resumed.</returns>
        internal static bool WasTaskIdResumed(string taskId)
        {
            if (String.IsNullOrEmpty(taskId))
            {
                throw new System.ArgumentNullException("taskId");
            }

            lock (RsmStatusQueryHelper.ResumedTaskIds)
            {
                return RsmStatusQueryHelper.ResumedTaskIds.Contains(taskId);
            }
        }
        #endregion Internal Methods

        #region Private Methods

        /// <summary>
        /// Remove the taskId from the display cache, if it is in the cache.
        /// </summary>
        /// <param name="taskId">The taskId</param>
        private static void RemoveTaskIdFromDisplayCache(string taskId)
        {
            lock (DialogDisplayedForTaskIds)
            {
                // Absent ids are skipped silently, so purging an id more than once is harmless.
                if (DialogDisplayedForTaskIds.ContainsKey(taskId))
                {
                    DialogDisplayedForTaskIds.Remove(taskId);
                }
            }
        }

        /// <summary>
        /// Remove the taskId from the resumed taskId cache, if it is in the cache.
        /// </summary>
        /// <param name="taskId">The taskId</param>
        private static void RemoveTaskIdFromResumedTaskIdCache(string taskId)
        {
            lock (ResumedTaskIds)
            {
                if (ResumedTaskIds.Contains(taskId))
                {
                    ResumedTaskIds.Remove(taskId);
                }
            }
        }


        private static void DisplayDialog(string message)
        {
            StandardMessageEvent messageEvent = new StandardMessageEvent(Core.Messaging.MessageType.Warning, "ClusterConfigurationNotAvailable", string.Empty, message, message, string.Empty, string.Empty, MessageType.Warning);
            // Blocks until all subscribers have handled the warning.
            EventManager.FrameworkInstance.PublishAndWait(messageEvent);
        }

        #endregion
    }
}
