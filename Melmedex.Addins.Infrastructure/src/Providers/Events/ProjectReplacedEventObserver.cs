using System;
using Melmedex.Core.Events;
using Melmedex.Addins.Infrastructure.Events;
using Melmedex.Addins.Infrastructure.Providers.Events.Interfaces;

namespace Melmedex.Addins.Infrastructure.Providers.Events
{
    /// <summary>
    /// Provides events related to project being replaced in the current session for any add-in loaded and running in the same context.
    /// </summary>
    public sealed class ProjectReplacedEventObserver : IEventObserver, IProjectReplacedEventProvider
    {
        #region Fields

        /// <summary>
        /// Provides the dispose state.
        /// </summary>
        private bool disposed = false;

        #endregion

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="ProjectReplacedEventObserver"/> class.
        /// </summary>
        public ProjectReplacedEventObserver()
        {
            // Subscribing here means the event manager holds a reference to this instance, so it
            // keeps receiving events until Dispose unsubscribes it.
            EventManager.FrameworkInstance.Subscribe(this);
        }

        #endregion

        #region Event Handling

        /// <summary>
        /// Raised when a project is replaced in the current Melmedex framework instance.
        /// </summary>
        public event EventHandler<FrameworkEventArgs> ProjectReplaced;

        #endregion

        #region IEventObserver Members

        /// <summary>
        /// Receives event information.
        /// </summary>
        /// <param name="eventInformation">Event information.</param>
        public void Receive(IEvent eventInformation)
        {
            // Only events named exactly "ProjectReplaced" pass, compared case-sensitively; a null
            // eventInformation throws inside IsMatch.
            if (IsMatch(eventInformation))
            {
                FrameworkEventArgs args = new FrameworkEventArgs();
                args.EventInformation = eventInformation;
                // Copying the delegate to a local keeps it non-null between the check and the call
                // if a listener unsubscribes on another thread.
                EventHandler<FrameworkEventArgs> handler = ProjectReplaced;
                if (handler != null)
                {
                    // Listeners run synchronously on the thread calling Receive; if one throws,
                    // later listeners are skipped and the exception reaches that caller.
                    handler(this, args);
                }
            }
        }

        #endregion

        #region IEventFilter Members

        /// <summary>
        /// Determines whether the event information from event manager is a match.
        /// </summary>
        /// <param name="eventInformation">Event information.</param>
        /// <returns><c>true</c> if the event information is a match; else, <c>false</c>.</returns>
        public bool IsMatch(IEvent eventInformation) { return (eventInformation.Name == "ProjectReplaced"); }

        #endregion

        #region IDisposable Members

        /// <summary>
        /// Releases all resources used by this <see cref="ProjectReplacedEventObserver"/> class.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Releases all resources used by this <see cref="ProjectReplacedEventObserver"/> class.
        /// </summary>
        /// <param name="disposing"><c>true</c> to release both managed and unmanaged resources; else <c>false</c>.</param>
        private void Dispose(bool disposing)
        {
            if (disposing)
            {
                // The flag makes repeated Dispose calls unsubscribe only once.
                if (!this.disposed)
                {
                    EventManager.FrameworkInstance.Unsubscribe(this);
                }
            }

            this.disposed = true;
        }

        #endregion
    }
}
