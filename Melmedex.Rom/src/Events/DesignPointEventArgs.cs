namespace Melmedex.Rom.Events
{
    using Melmedex.Core.Commands;
    using Melmedex.Core.DataModel;

    /// <summary>
    /// Contains the arguments for an event, such as a update of Design Point values.
    /// </summary>
    public class DesignPointEventArgs : CommandEventArgs
    {
        /// <summary>
        /// The Design Point that is being updated.
        /// </summary>
        public DataReference DesignPoint { get; private set; }

        /// <summary>
        /// The design point is kept as passed in; DesignPointEventSource only passes references it
        /// has already checked for null.
        /// </summary>
        internal DesignPointEventArgs(IFullContext context, DataReference designPoint) : base(context)
        {
            this.DesignPoint = designPoint;
        }
    }
}
