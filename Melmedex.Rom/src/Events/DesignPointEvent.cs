namespace Melmedex.Rom.Events
{
    using Melmedex.Core.Commands;
    using Melmedex.Core.DataModel;

    /// <summary>
    /// An event for when a Design Point is being created or updated.
    /// </summary>
    public class DesignPointEvent : ROMEvent
    {
        /// <summary>
        /// The Design Point that is being updated.
        /// </summary>
        public DataReference DesignPoint
        {
            get
            {
                
                // Returns null when the entry is missing or has another type, instead of throwing.
                return GetData("DesignPoint") as DataReference;
            }

            private set
            {
                this.AddData("DesignPoint", value);
            }
        }

        /// <summary>
        /// The event name is supplied by the caller, so one class covers both creation and update
        /// events.
        /// </summary>
        internal DesignPointEvent(string eventName, DataReference designPoint)
            : base(eventName)
        {
            this.DesignPoint = designPoint;
        }

    }
}
