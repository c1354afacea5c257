namespace Melmedex.Rom.Events
{
    using Melmedex.Core.Commands;
    using Melmedex.Core.DataModel;

    /// <summary>
    /// Contains the data of the event that is triggered when a new snapshot of a solver was created.
    /// </summary>
    public class SnapshotProducedEventArgs : SolverSystemEventArgs
    {
        /// <summary>
        /// The Design Point that is being solved for which its snapshot was produced.
        /// </summary>
        public DataReference DesignPoint;

        /// <summary>
        /// Gets the path of the file that was generated to persist the produced snapshot.
        /// </summary>
        public string SnapshotFileName { get; private set; }

        /// <summary>
        /// DesignPoint is a public writable field, unlike the read-only properties, so any handler
        /// can replace it.
        /// </summary>
        internal SnapshotProducedEventArgs(IFullContext context, string system, DataReference designPoint, string snapshotFileName)
            : base(context, system)
        {
            DesignPoint = designPoint;
            SnapshotFileName = snapshotFileName;
        }

    }
}
