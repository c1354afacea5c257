namespace Melmedex.Rom.Events
{
    /// <summary>
    /// An event for when a new ProducingSolverSystem is added to the project.
    /// </summary>
    public class ProducingSolverSystemAddedEvent : SolverSystemEvent
    {
        /// <summary>
        /// Carries only the solver system identifier.
        /// </summary>
        internal ProducingSolverSystemAddedEvent(string system)
            : base(EventNames.ProducingSolverSystemAdded, system)
        {
        }
    }
}
