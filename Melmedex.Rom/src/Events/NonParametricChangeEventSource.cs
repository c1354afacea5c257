/*
 * Singleton observer that raises NonParametricChange when design points become outdated through a
 * non-parametric change. It uses the same lifecycle as the other sources: GetEventSource creates
 * and subscribes the instance, and DisconnectEventSource unsubscribes and clears it. IsMatch
 * admits only "DesignPointsOutdatedNonParametrically" events from source "ParameterContainer" on
 * topic "DesignPoint" whose "ActiveDesignPointOnly" flag is false. Receive then passes the event's
 * "AffectedParameters" data along with the current write context.
 */
namespace Melmedex.Rom.Events
{
    using System;
    using System.Collections.Generic;

    using Melmedex.Core.Commands;
    using Melmedex.Core.DataModel;
    using Melmedex.Core.Events;

    internal sealed class NonParametricChangeEventSource
        : IEventObserver, IEventFilter
    {
        /// <summary>
        /// The shared instance; null until the first GetEventSource call and again after
        /// DisconnectEventSource.
        /// </summary>
        static NonParametricChangeEventSource _instance;

        /// <summary>
        /// Occurs when ROM relevant Design Point Parameter values have changed nonparametrically.
        /// </summary>
        public event EventHandler<NonParametricChangeEventArgs> NonParametricChange;

        private NonParametricChangeEventSource()
        {

        }

        public static NonParametricChangeEventSource GetEventSource()
        {
            if (null == _instance)
            {
                _instance = new NonParametricChangeEventSource();
            }

            if (!EventManager.FrameworkInstance.IsObserverSubscribed(_instance))
            {
                // The instance acts as its own filter, so Receive sees only events that pass
                // IsMatch.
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

            _instance = null;
        }

        /// <inheritdoc />
        public void Receive(IEvent eventInformation)
        {
            // When no handler is attached, neither the context nor the event data is read.
            if (null != NonParametricChange)
            {
                IFullContext context = CurrentContext.AsWriteContext;

                // A direct cast rather than "as", so data of another type throws instead of
                // yielding null.
                IEnumerable<DataReference> parameters = (IEnumerable<DataReference>)eventInformation.GetData("AffectedParameters");

                NonParametricChange(this, new NonParametricChangeEventArgs(context, parameters));
            }
        }

        /// <inheritdoc />
        public bool IsMatch(IEvent eventInformation)
        {
            // The && chain short-circuits, so the "ActiveDesignPointOnly" flag is read and cast
            // only for events that already passed the source, topic and name tests.
            return (eventInformation.Source == "ParameterContainer" &&
                    eventInformation.Topic == "DesignPoint" &&
                    eventInformation.Name == "DesignPointsOutdatedNonParametrically" &&
                    !(bool)eventInformation.GetData("ActiveDesignPointOnly"));
        }
    }
}
