namespace Melmedex.Rom.Events
{
    using Melmedex.Core.Commands;
    using Melmedex.Core.DataModel;

    /// <summary>
    /// An event for when a snapshot of a solver was produced.
    /// </summary>
    public class SnapshotProducedEvent : SolverSystemEvent
    {
        /// <summary>
        /// The Design Point that is being solved for which its snapshot was produced.
        /// </summary>
        public DataReference DesignPoint
        {
            get
            {
                // Reads and writes use the "DesignPoint" key; a missing entry or one of another
                // type reads as null.
                return GetData("DesignPoint") as DataReference;
            }

            private set
            {
                AddData("DesignPoint", value);
            }
        }

        /// <summary>
        /// The path of the file that was generated to persist the produced snapshot.
        /// </summary>
        public string SnapshotFileName
        {
            get
            {
                return GetData("SnapshotFileName") as string;
            }

            private set
            {
                AddData("SnapshotFileName", value);
            }
        }

        /// <summary>
        /// Both values are stored in the event data bag, where they are visible to observers
        /// through GetData.
        /// </summary>
        internal SnapshotProducedEvent(string system, DataReference designPoint, string snapshotFileName)
            : base(EventNames.SnapshotProduced, system)
        {
            DesignPoint = designPoint;
            SnapshotFileName = snapshotFileName;
        }
    }
}
