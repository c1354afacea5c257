using Melmedex.Addins.Infrastructure.Events;
using Melmedex.Addins.Infrastructure.Providers.EventArgs.Interfaces;
using Melmedex.Addins.Infrastructure.Providers.Events;
using Melmedex.Addins.Infrastructure.Providers.Events.Interfaces;
using Melmedex.Addins.Infrastructure.Providers.Queries.Interfaces;
using Melmedex.Core.DataModel.DataObjects;
using System;

namespace Melmedex.Addins.Infrastructure.DataObjectBaseClasses
{
    /// <summary>
    /// Adds self-disposal to design point tracking. The object disposes itself when the session
    /// exits or when the project is replaced through an open.
    /// </summary>
    public abstract class ProjectDisposedDataObject : DesignPointChangedDataObject
    {
        #region Fields

        /// <summary>
        /// The event provider for the project replaced event.
        /// </summary>
        private readonly IProjectReplacedEventProvider projectReplacedEventProvider;

        /// <summary>
        /// The event provider for the session exiting event.
        /// </summary>
        private readonly ISessionExitingEventProvider sessionExitingEventProvider;

        /// <summary>
        /// True when and only when this object has been disposed.
        /// </summary>
        private bool disposed;

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="ProjectDisposedDataObject" /> class.
        /// </summary>
        /// <param name="name">The name of the data object.</param>
        /// <param name="container">The container where this data object is stored.</param>
        /// <param name="currentDesignPointProvider">
        /// The current design point provider used to obtain the current design point. Passed as a parameter to promote testability.
        /// </param>
        /// <param name="sessionExitingEventProvider">The event provider for the session exiting event.</param>
        /// <param name="projectReplacedEventProvider">The event provider for the project replaced event.</param>
        internal ProjectDisposedDataObject(string name, DataObjectContainer container, ICurrentDesignPointProvider currentDesignPointProvider, ISessionExitingEventProvider sessionExitingEventProvider, IProjectReplacedEventProvider projectReplacedEventProvider) :
            base(name, container, currentDesignPointProvider)
        {
            // Both providers are required. They are checked before either is stored or subscribed.
            if (sessionExitingEventProvider == null)
            {
                throw new System.ArgumentNullException("sessionExitingEventProvider");
            }

            if (projectReplacedEventProvider == null)
            {
                throw new System.ArgumentNullException("projectReplacedEventProvider");
            }

            this.sessionExitingEventProvider = sessionExitingEventProvider;
            this.projectReplacedEventProvider = projectReplacedEventProvider;
            // Each constructor subscribes exactly once. The handlers are removed only by Dispose.
            this.ConnectToProjectEvents();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ProjectDisposedDataObject" /> class.
        /// </summary>
        /// <param name="name">The name of the data object.</param>
        /// <param name="container">The container where this data object is stored.</param>
        /// <param name="currentDesignPointProvider">The current design point provider used to obtain the current design point. Passed as a parameter to promote testability.</param>
        /// <param name="designPointChangedEventProvider">The event provider for design point changes.</param>
        /// <param name="sessionExitingEventProvider">The event provider for the session exiting event.</param>
        /// <param name="projectReplacedEventProvider">The event provider for the project replaced event.</param>
        internal ProjectDisposedDataObject(
            string name,
            DataObjectContainer container,
            ICurrentDesignPointProvider currentDesignPointProvider,
            IDesignPointChangedEventProvider designPointChangedEventProvider,
            ISessionExitingEventProvider sessionExitingEventProvider,
            IProjectReplacedEventProvider projectReplacedEventProvider) :
            base(name, container, currentDesignPointProvider, designPointChangedEventProvider)
        {
            // Same checks as the other internal constructor, with the design point change provider
            // also injected.
            if (sessionExitingEventProvider == null)
            {
                throw new System.ArgumentNullException("sessionExitingEventProvider");
            }

            if (projectReplacedEventProvider == null)
            {
                throw new System.ArgumentNullException("projectReplacedEventProvider");
            }

            this.sessionExitingEventProvider = sessionExitingEventProvider;
            this.projectReplacedEventProvider = projectReplacedEventProvider;
            this.ConnectToProjectEvents();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ProjectDisposedDataObject" /> class.
        /// </summary>
        /// <param name="name">The name of the data object. Not required for hosting environments.</param>
        /// <param name="container">The container where this data object is stored. Not required for hosting environments.</param>
        /// <param name="constructorType">The constructor type.</param>
        protected ProjectDisposedDataObject(string name, DataObjectContainer container, DataObjectConstructorChooser constructorType) :
            base(name, container, constructorType)
        {
            // Protected constructors always create their own observers. Only the internal
            // constructors accept injected ones.
            this.sessionExitingEventProvider = new SessionExitingEventObserver();
            this.projectReplacedEventProvider = new ProjectReplacedEventObserver();

            this.ConnectToProjectEvents();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ProjectDisposedDataObject" /> class.
        /// </summary>
        /// <param name="name">The name of the data object. Not required for hosting environments.</param>
        /// <param name="container">The container where this data object is stored. Not required for hosting environments.</param>
        protected ProjectDisposedDataObject(string name, DataObjectContainer container) : base(name, container)
        {
            this.sessionExitingEventProvider = new SessionExitingEventObserver();
            this.projectReplacedEventProvider = new ProjectReplacedEventObserver();

            this.ConnectToProjectEvents();
        }

        #endregion

        #region Methods

        /// <summary>
        /// Unhooks event handlers and disposes member variables.
        /// </summary>
        /// <param name="disposing">True when an explicit Dispose() is used. False when finalized by the garbage collector.</param>
        protected override void Dispose(bool disposing)
        {
            // This level keeps its own flag because the base class flag is private. Each level
            // runs its own cleanup at most once.
            if (disposing && !this.disposed)
            {
                // Unhook before disposing the providers so neither raises into a half-disposed
                // object.
                this.DisconnectFromProjectEvents();

                // Implementing IDisposable
                this.sessionExitingEventProvider.Dispose();
                this.projectReplacedEventProvider.Dispose();
            }

            this.disposed = true;

            // The base runs last and on every call. Its own flag stops the design point
            // unsubscription from repeating.
            base.Dispose(disposing);
        }

        /// <summary>
        /// Hooks event handlers for external events.
        /// </summary>
        private void ConnectToProjectEvents()
        {
            this.sessionExitingEventProvider.SessionExiting += this.OnSessionExiting;
            this.projectReplacedEventProvider.ProjectReplaced += this.OnProjectReplaced;
        }

        /// <summary>
        /// Unhooking events for external handlers.
        /// </summary>
        private void DisconnectFromProjectEvents()
        {
            this.sessionExitingEventProvider.SessionExiting -= this.OnSessionExiting;
            this.projectReplacedEventProvider.ProjectReplaced -= this.OnProjectReplaced;
        }

        /// <summary>
        /// The handler for the project replaced event from the project replaced event provider.
        /// </summary>
        /// <param name="sender">The sender of the event.</param>
        /// <param name="eventArgs">The event arguments for the project replaced event.</param>
        private void OnProjectReplaced(object sender, FrameworkEventArgs eventArgs)
        {
            // Only a replacement whose source is "OpenCommand" disposes. Replacements from other
            // sources leave the object subscribed.
            if (eventArgs.EventInformation.Source == "OpenCommand")
            {
                // Disposing here removes this handler while the event is being raised. The
                // delegate list already being invoked is unaffected.
                this.Dispose(true);
            }
        }

        /// <summary>
        /// The handler for the session exiting event from the session exiting event provider.
        /// </summary>
        /// <param name="sender">The sender of the event.</param>
        /// <param name="eventArgs">The event arguments for the session exiting event.</param>
        private void OnSessionExiting(object sender, FrameworkEventArgs eventArgs)
        {
            // Any session exit disposes, with no check of the event source.
            this.Dispose(true);
        }

        #endregion
    }
}
