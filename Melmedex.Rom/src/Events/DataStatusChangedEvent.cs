namespace Melmedex.Rom.Events
{
    using Melmedex.Core.Commands;

    /// <summary>
    /// An event for when the data status has changed.
    /// </summary>
    public class DataStatusChangedEvent : SolverSystemEvent
    {
        /// <summary>
        /// Whether the generated data is outdated because of a non-parametric change or not.
        /// </summary>
        public bool OutdatedDueToNonParametricChange
        {
            // The cast throws if the event was built without this data entry. The internal
            // constructor always sets it.
            get
            {
                return (bool) GetData("OutdatedDueToNonParametricChange");
            }

            private set
            {
                this.AddData("OutdatedDueToNonParametricChange", value);
            }
        }

        /// <summary>
        /// Whether the SolverSystem contained approved generated data at the time of the event.
        /// </summary>
        public bool ContainsApprovedGeneratedData
        {
            get
            {
                return (bool) GetData("ContainsApprovedGeneratedData");
            }

            private set
            {
                this.AddData("ContainsApprovedGeneratedData", value);
            }
        }

        /// <summary>
        /// Both flags are stored in the event data bag, so the getters read back exactly what the
        /// publisher passed in.
        /// </summary>
        internal DataStatusChangedEvent(string system, bool outdatedDueToNonParametricChange, bool containsApprovedGeneratedData)
            : base(EventNames.SolverSystemDataStatusChanged, system)
        {
            this.OutdatedDueToNonParametricChange = outdatedDueToNonParametricChange;
            this.ContainsApprovedGeneratedData = containsApprovedGeneratedData;
        }

    }
}
