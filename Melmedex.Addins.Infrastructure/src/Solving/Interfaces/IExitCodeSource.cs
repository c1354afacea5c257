/*
 * Read-only contract exposing an integer exit code through one property.
 */
#region

using Melmedex.Addins.Infrastructure.Solving.SolverTaskObjects;

#endregion

namespace Melmedex.Addins.Infrastructure.Solving.Interfaces
{
    internal interface IExitCodeSource
    {
        int ExitCode { get; }
    }
}
