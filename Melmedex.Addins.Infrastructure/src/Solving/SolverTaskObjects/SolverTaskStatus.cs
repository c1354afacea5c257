/*
 * Solver task states in declared order; New has value zero, so it is the default of an unset
 * field.
 */
namespace Melmedex.Addins.Infrastructure.Solving.SolverTaskObjects
{
    public enum SolverTaskStatus
    {
        New,
        Starting,
        Started,
        Stopping,
        Aborted,
        Interrupted,
        Reconnecting,
        Reconnected,
        Abandoned
    }
}
