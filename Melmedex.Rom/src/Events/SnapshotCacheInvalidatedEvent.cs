namespace Melmedex.Rom.Events
{
    /// <summary>
    /// An event for when the data models identifying setup and geometry have changed since last snapshot.
    /// </summary>
    public class SnapshotCacheInvalidatedEvent : SolverSystemEvent
    {
        /// <summary>
        /// Carries only the identifier of the affected solver system.
        /// </summary>
        internal SnapshotCacheInvalidatedEvent(string system)
            : base(EventNames.SnapshotCacheInvalidated, system)
        {
        }
    }
}
