namespace Melmedex.Rom.Events
{
    /// <summary>
    /// An event for when a ProducingSolverSystem is removed from the project.
    /// </summary>
    public class ProducingSolverSystemRemovedEvent : SolverSystemEvent
    {
        /// <summary>
        /// Carries only the identifier of the solver system that was removed.
        /// </summary>
        internal ProducingSolverSystemRemovedEvent(string system)
            : base(EventNames.ProducingSolverSystemRemoved, system)
        {
        }
    }
}
