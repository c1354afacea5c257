/*
 * Singleton relay that subscribes to the ROM topic and republishes ROM events as typed .NET
 * events. GetEventSource creates the instance and subscribes it to EventTopics.ROM without a
 * filter, so every event on that topic reaches Receive. Receive tests the event's concrete type
 * and raises the matching event. It builds the arguments from data stored on the event, including
 * the Context that ROMEvent.PublishAndWait assigns before publishing. The five event classes
 * tested are separate subclasses of SolverSystemEvent, so at most one branch can match. An event
 * whose matching .NET event has no handler is dropped.
 */
namespace Melmedex.Rom.Events
{
    using System;

    using Melmedex.Core.Events;

    /// <summary>
    /// Relays ROM project events to subscribers.
    /// </summary>
    public class EventSource : IEventObserver
    {
        /// <summary>
        /// The shared instance; null before the first GetEventSource call and after
        /// DisconnectEventSource.
        /// </summary>
        static EventSource _instance;

        /// <summary>
        /// Occurs when the data status of a SolverSystem has changed.
        /// </summary>
        public event EventHandler<DataStatusChangedEventArgs> DataStatusChanged;
        /// <summary>
        /// Occurs when a new ProducingSolverSystem is added to the project.
        /// </summary>
        public event EventHandler<SolverSystemEventArgs> ProducingSolverSystemAdded;
        /// <summary>
        /// Occurs when a ProducingSolverSystem is removed from the project.
        /// </summary>
        public event EventHandler<SolverSystemEventArgs> ProducingSolverSystemRemoved;
        /// <summary>
        /// Occurs when the data models identifying setup and geometry have changed since last snapshot.
        /// </summary>
        public event EventHandler<SolverSystemEventArgs> SnapshotCacheInvalidated;
        /// <summary>
        /// Occurs when a snapshot of a solver was produced.
        /// </summary>
        public event EventHandler<SnapshotProducedEventArgs> SnapshotProduced;

        /// <summary>
        /// An instance created directly is not subscribed; only the one held in _instance is
        /// subscribed by GetEventSource.
        /// </summary>
        public EventSource()
        {

        }

        public static EventSource GetEventSource()
        {
            if (null == _instance)
            {
                _instance = new EventSource();
            }

            // Runs on every request, so a lost subscription is restored the next time the source
            // is requested.
            if (!EventManager.FrameworkInstance.IsObserverSubscribed(_instance))
            {
                // Subscribes by topic rather than through a filter, because this class does not
                // implement IEventFilter and does its selection by type in Receive.
                EventManager.FrameworkInstance.SubscribeTopic(_instance, EventTopics.ROM);
            }

            return _instance;
        }

        internal static void DisconnectEventSource()
        {
            if (null == _instance)
            {
                return;
            }

            if (EventManager.FrameworkInstance.IsObserverSubscribed(_instance))
            {
                EventManager.FrameworkInstance.Unsubscribe(_instance);
            }

            // Handlers attached to this instance do not carry over to the next instance
            // GetEventSource creates.
            _instance = null;
        }

        /// <inheritdoc />
        public void Receive(IEvent eventInfo)
        {
            // The handler check comes before the type test; with no handler the event falls
            // through the later tests, none of which match this type.
            if (null != DataStatusChanged && eventInfo is DataStatusChangedEvent)
            {
                DataStatusChangedEvent dataStatusEvent = (DataStatusChangedEvent)eventInfo;
                // Context, System and both status flags are copied out of the event's data into
                // immutable arguments.
                DataStatusChanged(this, new DataStatusChangedEventArgs(dataStatusEvent.Context, dataStatusEvent.System, dataStatusEvent.OutdatedDueToNonParametricChange, dataStatusEvent.ContainsApprovedGeneratedData));
                return;
            }

            if (null != ProducingSolverSystemAdded && eventInfo is ProducingSolverSystemAddedEvent)
            {
                ProducingSolverSystemAddedEvent addedEvent = (ProducingSolverSystemAddedEvent)eventInfo;
                // Added and removed events carry only the system identifier beyond the context.
                ProducingSolverSystemAdded(this, new ProducingSolverSystemAddedEventArgs(addedEvent.Context, addedEvent.System));
                return;
            }

            if (null != ProducingSolverSystemRemoved && eventInfo is ProducingSolverSystemRemovedEvent)
            {
                ProducingSolverSystemRemovedEvent removedEvent = (ProducingSolverSystemRemovedEvent)eventInfo;
                ProducingSolverSystemRemoved(this, new ProducingSolverSystemRemovedEventArgs(removedEvent.Context, removedEvent.System));
                return;
            }

            if (null != SnapshotCacheInvalidated && eventInfo is SnapshotCacheInvalidatedEvent)
            {
                SnapshotCacheInvalidatedEvent invalidatedEvent = (SnapshotCacheInvalidatedEvent)eventInfo;
                // Same shape as the added and removed cases: context plus system identifier.
                SnapshotCacheInvalidated(this, new SnapshotCacheInvalidatedEventArgs(invalidatedEvent.Context, invalidatedEvent.System));
                return;
            }

            if (null != SnapshotProduced && eventInfo is SnapshotProducedEvent)
            {
                SnapshotProducedEvent producedEvent = (SnapshotProducedEvent)eventInfo;
                // The final branch needs no return because nothing follows it.
                SnapshotProduced(this, new SnapshotProducedEventArgs(producedEvent.Context, producedEvent.System, producedEvent.DesignPoint, producedEvent.SnapshotFileName));
            }
        }
    }
}
