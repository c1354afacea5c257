namespace Melmedex.Rom.Events
{
    /// <summary>
    /// Contains event names for Rom project events.
    /// </summary>
    public static class EventNames
    {
        /// <summary>
        /// Event triggered when a SolverSystem data status changes, e.g. new approved generated data, data becomes outdated due to parametric or non parametric changes or the new generated data is cleared.
        /// </summary>
        public const string SolverSystemDataStatusChanged = "SolverSystemDataStatusChanged";

        /// <summary>
        /// Event triggered when a new ProducingSolverSystem is added to the project.
        /// </summary>
        public const string ProducingSolverSystemAdded = "ProducingSolverSystemAdded";

        /// <summary>
        /// Event triggered when a ProducingSolverSystem is removed from the project.
        /// </summary>
        public const string ProducingSolverSystemRemoved = "ProducingSolverSystemRemoved";

        /// <summary>
        /// These names are the event identifiers published on the ROM topic; renaming one breaks
        /// any observer that compares against the string.
        /// </summary>
        public const string SnapshotProduced = "SnapshotProduced";
        
        /// <summary>
        /// Event triggered when data models identifying setup and geometry have changed since last snapshot.
        /// </summary>
        public static string SnapshotCacheInvalidated = "SnapshotCacheInvalidated";
    }
}
