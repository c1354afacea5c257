/*
 * Singleton that turns framework design-point events into DesignPointUpdated, RsmUpdateRequested
 * and DcsUpdateRequested events. GetEventSource lazily creates the one instance and subscribes it
 * as its own observer and filter if it is not already subscribed. DisconnectEventSource
 * unsubscribes it and drops it, so the next GetEventSource builds a fresh instance without the old
 * handlers. IsMatch admits four event names. Receive ignores events when no write context is
 * current and otherwise branches by name. Remote update requests go to DCS or RSM handlers
 * depending on SolveSettingsHelper.IsDpsLocalComputer. Explicit updates, completed updates and
 * Dpdb imports are all reported as DesignPointUpdated.
 */
namespace Melmedex.Rom.Events
{
    using System;
    using System.Collections.Generic;

    using Melmedex.Core.Commands;
    using Melmedex.Core.DataModel;
    using Melmedex.Core.Events;
    using Melmedex.ParameterManager.Queries;
    using Melmedex.Rom.Utilities;

    internal class DesignPointEventSource
        : IEventObserver, IEventFilter
    {
        /// <summary>
        /// The shared instance; null before the first GetEventSource call and after
        /// DisconnectEventSource.
        /// </summary>
        static DesignPointEventSource _instance;

        /// <summary>
        /// Occurs when a Design Point value is being updated.
        /// </summary>
        public event EventHandler<DesignPointEventArgs> DesignPointUpdated;
        /// <summary>
        /// Occurs when the RSM script needs to request an update from a remote machine.
        /// </summary>
        public event EventHandler<CommandEventArgs> RsmUpdateRequested;
        /// <summary>
        /// Occurs when the DCS script needs to request an update from a remote machine.
        /// </summary>
        public event EventHandler<CommandEventArgs> DcsUpdateRequested;

        /// <summary>
        /// Private so that instances come only from GetEventSource.
        /// </summary>
        private DesignPointEventSource()
        {

        }

        public static DesignPointEventSource GetEventSource()
        {
            if (null == _instance)
            {
                _instance = new DesignPointEventSource();
            }

            // Checked on every call, not only on creation, so a subscription removed elsewhere is
            // restored the next time the source is requested.
            if (!EventManager.FrameworkInstance.IsObserverSubscribed(_instance))
            {
                EventManager.FrameworkInstance.Subscribe(_instance, _instance);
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

            // Clearing the field means handlers attached to this instance are not carried over to
            // the instance created next.
            _instance = null;
        }

        /// <inheritdoc />
        public void Receive(IEvent eventInformation)
        {
            IFullContext context = CurrentContext.AsWriteContext;
            // Without a write context no event arguments can be built, so the event is silently
            // dropped.
            if (null == context)
            {
                return;
            }

            switch (eventInformation.Name)
            {
                    
                case "UpdateRequested":
                    // The cast requires "IsRemoteUpdate" to be present as a bool; a false value
                    // raises nothing at all.
                    if ((bool)eventInformation.GetData("IsRemoteUpdate"))
                    {
                        // The same request goes to exactly one of the two events: DCS handlers
                        // when this check is true, RSM handlers otherwise.
                        if (SolveSettingsHelper.IsDpsLocalComputer())
                        {
                            if (null != DcsUpdateRequested)
                            {
                                DcsUpdateRequested(this, new CommandEventArgs(context));
                            }
                        }
                        else
                        {
                            if (null != RsmUpdateRequested)
                            {
                                RsmUpdateRequested(this, new CommandEventArgs(context));
                            }
                        }
                    }
                    break;
                case "DesignPointUpdated":
                    // Events whose "DesignPoint" data is missing or not a DataReference are
                    // ignored.
                    DataReference designPoint = eventInformation.GetData("DesignPoint") as DataReference;
                    if (null != designPoint)
                    {
                        if (null != DesignPointUpdated)
                        {
                            DesignPointUpdated(this, new DesignPointEventArgs(context, designPoint));
                        }
                    }
                    break;
                case "UpdateCompleted":
                    // UpdateCompleted carries no design point, so the base design point is fetched
                    // with a blocking query and reported as updated.
                    DataReference designPt = GetBaseDesignPointQuery.InvokeAndWait(context);
                    if (null != designPt)
                    {
                        if (null != DesignPointUpdated)
                        {
                            DesignPointUpdated(this, new DesignPointEventArgs(context, designPt));
                        }
                    }
                    break;
                case "DesignPointsImported":
                    // Imports from any other source match the filter but are ignored here.
                    if (eventInformation.Source == "Dpdb")
                    {
                        List<string> designPointNames = eventInformation.GetData("DesignPointNames") as List<string>;
                        if (null != designPointNames)
                        {
                            // Checked before the loop, so no per-name queries run when nobody
                            // listens.
                            if (null != DesignPointUpdated)
                            {
                                foreach (string name in designPointNames)
                                {
                                    // Each imported name is resolved by a blocking query and
                                    // raised separately; importing the names "DP1" and "DP2"
                                    // raises DesignPointUpdated twice, once per design point.
                                    DataReference designPointRef = GetDesignPointQuery.InvokeAndWait(context, name);
                                    DesignPointUpdated(this, new DesignPointEventArgs(context, designPointRef));
                                }
                            }
                        }
                    }
                    break;
            }
        }

        /// <inheritdoc />
        public bool IsMatch(IEvent eventInformation)
        {
            // Filters by name only; source and topic are not checked here, which is why the Dpdb
            // source test is done inside Receive.
            return eventInformation.Name == "DesignPointUpdated" || eventInformation.Name == "UpdateCompleted" || eventInformation.Name == "UpdateRequested" || eventInformation.Name == "DesignPointsImported";
        }
    }
}
