/*
 * Forwards framework events about one watched data container to .NET events. The constructor
 * stores the container and calls Connect, which subscribes the instance as both observer and
 * filter, so IsMatch decides which events reach Receive. IsMatch accepts "ContainerDeleted" and
 * "EntitiesDeleted" events whose "Container" data refers to the watched container. Receive then
 * raises ContainerDeleted or EntitiesDeleted with the current write context. Connect and
 * Disconnect each check the subscription first, so repeated calls neither subscribe twice nor
 * unsubscribe an absent observer.
 */
namespace Melmedex.Rom.Events
{
    using System;
    using Melmedex.Core.Commands;
    using Melmedex.Core.DataModel;
    using Melmedex.Core.DataModel.ProjectSystem;
    using Melmedex.Core.Events;

    internal class ContainerEventSource
        : IEventObserver, IEventFilter
    {
        /// <summary>
        /// The container that this event source is watching for events.
        /// </summary>
        public DataContainerReference WatchedContainer;
        /// <summary>
        /// Occurs when the target container was deleted.
        /// </summary>
        public event EventHandler<CommandEventArgs> ContainerDeleted;
        /// <summary>
        /// Occurs when entities within the target container were deleted.
        /// </summary>
        public event EventHandler<EntitiesEventArgs> EntitiesDeleted;

        public ContainerEventSource(DataContainerReference watchedContainer = null)
        {
            // Null is accepted, but IsMatch rejects every event while WatchedContainer is null, so
            // nothing is raised until the public field is assigned.
            this.WatchedContainer = watchedContainer;
            // Subscribes at construction, so an instance starts receiving matching events as soon
            // as it exists.
            Connect();
        }

        public void Connect()
        {
            if (!EventManager.FrameworkInstance.IsObserverSubscribed(this))
            {
                EventManager.FrameworkInstance.Subscribe(this, this);
            }
        }

        public void Disconnect()
        {
            if (EventManager.FrameworkInstance.IsObserverSubscribed(this))
            {
                EventManager.FrameworkInstance.Unsubscribe(this);
            }
        }

        /// <inheritdoc />
        public void Receive(IEvent eventInformation)
        {
            // The context is fetched before the name is inspected, so it is read even for names
            // that raise nothing.
            IFullContext context = CurrentContext.AsWriteContext;
            switch (eventInformation.Name)
            {
                case "ContainerDeleted":
                    // With no handler attached, the event is consumed and dropped.
                    if (ContainerDeleted != null)
                    {
                        ContainerDeleted(this, new CommandEventArgs(context));
                    }

                    break;

                case "EntitiesDeleted":
                    if (EntitiesDeleted != null)
                    {
                        // The deleted entities are read from the event's data through
                        // StandardDataEvent.GetDataEntities.
                        EntitiesDeleted(this, new EntitiesEventArgs(context, StandardDataEvent.GetDataEntities(eventInformation)));
                    }

                    break;

                default:
                    break;
            }
        }

        /// <inheritdoc />
        public bool IsMatch(IEvent eventInformation)
        {
            // A null event or an unset watched container never matches.
            if (null == eventInformation || null == WatchedContainer)
            {
                return false;
            }

            switch(eventInformation.Name) 
            {
                case "ContainerDeleted":
                    // For this event the "Container" data is a ProtectedContainerAccessor,
                    // compared to the watched reference through its Is method.
                    ProtectedContainerAccessor container = eventInformation.GetData("Container") as ProtectedContainerAccessor;

                    if (null != container)
                    {
                        return container.Is(WatchedContainer);
                    }

                    return false;

                case "EntitiesDeleted":
                    // For this event the same "Container" key holds a DataContainerReference
                    // instead, compared with that type's == operator, so the two cases need
                    // different casts.
                    DataContainerReference containerRef = eventInformation.GetData("Container") as DataContainerReference;

                    if (null != containerRef)
                    {
                        return (containerRef == WatchedContainer);
                    }

                    return false;

                default:
                    break;
            }

            return false;
        }
    }
}
