using Melmedex.Core.Commands;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.Events;
using Melmedex.Rom.DataObjects;
using System;

namespace Melmedex.Rom.Events
{
    /// <summary>
    /// This class relays the project events that are published by the framework event manager
    /// </summary>
    internal class WorkbenchProjectEventSource : IEventObserver
    {
        /// <summary>
        /// Event fired when the project is replaced
        /// </summary>
        public event EventHandler<CommandEventArgs> ProjectReplaced;
        /// <summary>
        /// Event fired when the project is saved
        /// </summary>
        public event EventHandler<CommandEventArgs> ProjectSaved;

        /// <summary>
        /// Holds the single relay; null until the first call to GetEventSource and again after
        /// DisconnectEventSource.
        /// </summary>
        private static WorkbenchProjectEventSource _instance;

        /// <summary>
        /// Private so that instances come only from GetEventSource, which also subscribes them to
        /// the framework event manager.
        /// </summary>
        private WorkbenchProjectEventSource()
        {
        }

        /// <summary>
        /// Get the singleton instance of the event source and subscribe to the
        /// Core framework event manager.
        /// </summary>
        public static WorkbenchProjectEventSource GetEventSource()
        {
            // Lazy creation without locking, so two threads arriving together could each create
            // and subscribe an instance.
            if (_instance == null)
            {
                _instance = new WorkbenchProjectEventSource();
                // Subscribes once, at creation, to the "Project" topic; later calls return the
                // same instance without subscribing again.
                EventManager.FrameworkInstance.SubscribeTopic(_instance, "Project");
            }
            return _instance;
        }

        /// <summary>
        /// Disconnect the singleton source from the event manager.
        /// </summary>
        internal static void DisconnectEventSource()
        {
            if (_instance == null)
            {
                return;
            }
            // Unsubscribes only when the manager still lists the instance as subscribed.
            if (EventManager.FrameworkInstance.IsObserverSubscribed(_instance))
            {
                EventManager.FrameworkInstance.Unsubscribe(_instance);
            }
            // Clearing the field lets a later GetEventSource build and subscribe a fresh instance.
            _instance = null;
        }

        #region Implement IEventObserver interface

        /// <summary>
        /// Interface method
        /// </summary>
        public void Receive(IEvent eventInfo)
        {
            // The context is read before the name check, so every received event must carry a
            // "CommandContext" item castable to IFullContext.
            var context = (IFullContext)eventInfo.GetData("CommandContext");
            if (eventInfo.Name == "ProjectReplaced")
            {
                // Events with other names are ignored; raising ProjectReplaced is skipped when no
                // handler is attached.
                ProjectReplaced?.Invoke(this, new CommandEventArgs(context));
            }
            else if (eventInfo.Name == "ProjectSaved")
            {
                ProjectSaved?.Invoke(this, new CommandEventArgs(context));
            }
        }

        #endregion
    }
}
