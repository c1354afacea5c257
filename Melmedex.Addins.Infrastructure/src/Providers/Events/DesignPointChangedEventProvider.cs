/*
 * Listens on the framework event manager from construction until disposal. Each event named
 * "DesignPointChanged" that carries DesignPointChangedEventArgs under its "EventArgs" key is
 * raised again as DesignPointChanged, with the arguments wrapped in
 * DesignPointChangedProviderEventArgs. Receive filters through IsMatch, and Dispose ends the
 * subscription.
 */
using System;
using Melmedex.Core.Events;
using Melmedex.Addins.Infrastructure.Providers.EventArgs;
using Melmedex.Addins.Infrastructure.Providers.EventArgs.Interfaces;
using Melmedex.Addins.Infrastructure.Providers.Events.Interfaces;
using Melmedex.ProjectSchematic.Events;

namespace Melmedex.Addins.Infrastructure.Providers.Events
{
    /// <summary>
    /// Passes on the framework's "DesignPointChanged" events, whose "EventArgs" data holds the
    /// DesignPointChangedEventArgs.
    /// </summary>
    internal sealed class DesignPointChangedEventProvider : IEventObserver, IDesignPointChangedEventProvider
    {
        #region Fields

        private bool disposed = false;

        #endregion

        #region Constructor

        public DesignPointChangedEventProvider()
        {
            // Events can arrive before any handler is attached; Receive drops those through its
            // handler check.
            EventManager.FrameworkInstance.Subscribe(this);
        }

        #endregion

        #region Event Handling

        public event EventHandler<BaseDesignPointChangedProviderEventArgs> DesignPointChanged;

        #endregion

        #region IEventObserver Members

        public void Receive(IEvent eventInformation)
        {
            if (IsMatch(eventInformation))
            {
                var args = eventInformation.GetData("EventArgs") as DesignPointChangedEventArgs;
                // The delegate is copied first, so a handler removed between the null check and
                // the call can not make the call hit null.
                EventHandler<BaseDesignPointChangedProviderEventArgs> handler = DesignPointChanged;
                // The "as" cast gives null when the data is missing or of another type, and such
                // events raise nothing.
                if (args != null && handler != null)
                {
                    handler(this, new DesignPointChangedProviderEventArgs(args));
                }
            }
        }

        #endregion

        #region IEventFilter Members

        public bool IsMatch(IEvent eventInformation) { return (eventInformation.Name == "DesignPointChanged"); }

        #endregion

        #region IDisposable Members

        public void Dispose()
        {
            // The flag makes a second Dispose do nothing, so Unsubscribe runs at most once.
            if (!this.disposed)
            {
                EventManager.FrameworkInstance.Unsubscribe(this);
                this.disposed = true;
            }
        }

        #endregion
    }
}
