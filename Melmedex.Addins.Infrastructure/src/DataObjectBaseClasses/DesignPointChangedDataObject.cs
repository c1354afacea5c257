using System;
using Melmedex.Addins.Infrastructure.Events;
using Melmedex.Addins.Infrastructure.Providers.EventArgs.Interfaces;
using Melmedex.Addins.Infrastructure.Providers.Events;
using Melmedex.Addins.Infrastructure.Providers.Events.Interfaces;
using Melmedex.Addins.Infrastructure.Providers.Queries.Interfaces;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.ParameterManager.Queries;
using Melmedex.ProjectSchematic.Events;

namespace Melmedex.Addins.Infrastructure.DataObjectBaseClasses
{
    /// <summary>
    /// The DesignPointChangedDataObject exposes a design point specific property called TaggedDesignPoint.
    /// This data object will also respond to changes from the design point pulldown in Simulation,
    /// when they occur, so that the TaggedDesignPoint can remain equal to the current active design point.
    /// </summary>
    public abstract class DesignPointChangedDataObject: DesignPointTaggedDataObject, IDisposable
    {
        #region Fields

        /// <summary>
        /// The event provider for design point changes.
        /// </summary>
        private readonly IDesignPointChangedEventProvider designPointChangedEventProvider;

        /// <summary>
        /// True when and only when this object has been disposed.
        /// </summary>
        private bool disposed;

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="DesignPointChangedDataObject"/> class.
        /// </summary>
        /// <param name="name">The name of the data object.</param>
        /// <param name="container">The container where this data object is stored.</param>
        /// <param name="currentDesignPointProvider">The current design point provider used to obtain the current design point. Passed as a parameter to promote testability.</param>
        internal DesignPointChangedDataObject(string name, DataObjectContainer container, ICurrentDesignPointProvider currentDesignPointProvider) :
            this(name, container, currentDesignPointProvider, new DesignPointChangedEventProvider()) { }

        /// <summary>
        /// Initializes a new instance of the <see cref="DesignPointChangedDataObject"/> class.
        /// </summary>
        /// <param name="name">The name of the data object.</param>
        /// <param name="container">The container where this data object is stored.</param>
        /// <param name="currentDesignPointProvider">The current design point provider used to obtain the current design point. Passed as a parameter to promote testability.</param>
        /// <param name="designPointChangedEventProvider">The event provider for design point changes.</param>
        internal DesignPointChangedDataObject(
            string name,
            DataObjectContainer container,
            ICurrentDesignPointProvider currentDesignPointProvider,
            IDesignPointChangedEventProvider designPointChangedEventProvider) :
            base(name, container, currentDesignPointProvider)
        {
            // The injected provider is required. The protected constructors create their own
            // instead.
            if (designPointChangedEventProvider == null)
            {
                throw new System.ArgumentNullException("designPointChangedEventProvider");
            }

            this.designPointChangedEventProvider = designPointChangedEventProvider;
            // The provider keeps a delegate to this object until Dispose removes it, so an
            // undisposed instance stays reachable from its provider.
            this.designPointChangedEventProvider.DesignPointChanged += OnDesignPointChanged;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DesignPointChangedDataObject"/> class.
        /// </summary>
        /// <param name="name">The name of the data object. Not required for hosting environments.</param>
        /// <param name="container">The container where this data object is stored. Not required for hosting environments.</param>
        /// <param name="constructorType">The constructor type.</param>
        protected DesignPointChangedDataObject(string name, DataObjectContainer container, DataObjectConstructorChooser constructorType) :
            base(name, container, constructorType)
        {
            // Protected constructors always build a fresh DesignPointChangedEventProvider. Only
            // the internal overload accepts one from outside.
            designPointChangedEventProvider = new DesignPointChangedEventProvider();
            designPointChangedEventProvider.DesignPointChanged += OnDesignPointChanged;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DesignPointChangedDataObject" /> class.
        /// </summary>
        /// <param name="name">The name of the data object. Not required for hosting environments.</param>
        /// <param name="container">The container where this data object is stored. Not required for hosting environments.</param>
        protected DesignPointChangedDataObject(string name, DataObjectContainer container) : base(name, container)
        {
            designPointChangedEventProvider = new DesignPointChangedEventProvider();
            designPointChangedEventProvider.DesignPointChanged += OnDesignPointChanged;
        }

        #endregion

        #region Methods

        /// <summary>
        /// Releases unmanaged resources.
        /// </summary>
        public void Dispose()
        {
            // Derived classes extend cleanup by overriding Dispose(bool), which runs here with
            // disposing set to true.
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Handles the event where the current design point is no longer
        /// the design point that this object is tagged with.
        /// </summary>
        /// <param name="eventArgs">Information about the event.</param>
        protected virtual void OnDesignPointNoLongerTaggedDesignPoint(BaseDesignPointChangedProviderEventArgs eventArgs) { }

        /// <summary>
        /// Handles the event where the design point has changed
        /// and is now the design point that this object is tagged with.
        /// </summary>
        /// <param name="eventArgs">Information about the event.</param>
        protected virtual void OnDesignPointChangedToTaggedDesignPoint(BaseDesignPointChangedProviderEventArgs eventArgs) { }

        /// <summary>
        /// Unhooks event handlers and disposes member variables.
        /// </summary>
        /// <param name="disposing">True when an explicit Dispose() is used. False when finalized by the garbage collector.</param>
        protected virtual void Dispose(bool disposing)
        {
            // Cleanup runs at most once. A repeated call, or a call with disposing false, only
            // sets the flag.
            if (disposing && !disposed)
            {
                // Unhook before disposing the provider so no further change events reach this
                // object.
                this.designPointChangedEventProvider.DesignPointChanged -= OnDesignPointChanged;

                // Implementing IDisposable
                this.designPointChangedEventProvider.Dispose();
            }

            disposed = true;
        }

        /// <summary>
        /// Virtual so a derived class can supply the design point used in the comparison. By
        /// default it asks for the active design point.
        /// </summary>
        protected virtual DataReference GetCurrentDesignPoint(IFullContext context)
        {
            return GetActiveDesignPointQuery.InvokeAndWait(context);
        }

        /// <summary>
        /// The handler for the event for the design point changed event provider.
        /// </summary>
        /// <param name="sender">The sender of the event.</param>
        /// <param name="eventArgs">The event arguments for the design point changed event.</param>
        private void OnDesignPointChanged(object sender, BaseDesignPointChangedProviderEventArgs eventArgs)
        {
            // Only a completed change is handled. Other action states are ignored.
            if (eventArgs.ActionState == ActionState.Completed)
            {
                DataReference currentDesignPointReference = this.GetCurrentDesignPoint(eventArgs.Context);

                // A null current design point throws instead of being compared, so it is never
                // treated as a move away from the tag.
                if (currentDesignPointReference == null)
                {
                    throw new InvalidOperationException("A design point specific data object cannot determine the current design point in the design point changed event.");
                }
                else
                {
                    // TaggedDesignPoint is read again for the second check. If the first hook
                    // retags this object to the current design point, the second hook also runs in
                    // the same event.
                    if (currentDesignPointReference != this.TaggedDesignPoint)
                    {
                        this.OnDesignPointNoLongerTaggedDesignPoint(eventArgs);
                    }

                    if (currentDesignPointReference == this.TaggedDesignPoint)
                    {
                        this.OnDesignPointChangedToTaggedDesignPoint(eventArgs);
                    }
                }
            }
        }
        #endregion
    }
}
