using System;
using Melmedex.Core.Commands;

namespace Melmedex.Rom.Events
{
    /// <summary>
    /// Contains the data of the event that is triggered when the data status of a SolverSystem changes, such as when new approved generated data becomes outdated due to parametric or non parametric changes.
    /// </summary>
    public class DataStatusChangedEventArgs : EventArgs
    {
        /// <summary>
        /// Get the SolverSystem identifier that has a data status change.
        /// </summary>
        public string System { get; private set; }

        /// <summary>
        /// Gets the context in which the event was generated. Can be used to query other things in the database.
        /// </summary>
        public IFullContext Context { get; private set; }

        /// <summary>
        /// Whether the generated data is outdated because of a non-parametric change or not.
        /// </summary>
        public bool OutdatedDueToNonParametricChange { get; private set; }

        /// <summary>
        /// Whether the SolverSystem contains approved generated data after having triggered this event.
        /// </summary>
        public bool ContainsApprovedGeneratedData { get; private set; }

        /// <summary>
        /// Only this assembly creates these args. Subscribers receive a snapshot of the event's
        /// values.
        /// </summary>
        internal DataStatusChangedEventArgs(IFullContext context, string system, bool outdatedDueToNonParametricChange, bool containsApprovedGeneratedData) : base()
        {
            this.Context = context;
            this.System = system;
            this.OutdatedDueToNonParametricChange = outdatedDueToNonParametricChange;
            this.ContainsApprovedGeneratedData = containsApprovedGeneratedData;
        }

        /// <summary>
        /// Copies every field from the published event, including its context.
        /// </summary>
        internal DataStatusChangedEventArgs(DataStatusChangedEvent e) : this(e.Context, e.System, e.OutdatedDueToNonParametricChange, e.ContainsApprovedGeneratedData)
        {
        }

    }
}
