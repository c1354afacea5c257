/*
 * Subclass of SolverSystemEventArgs with no fields or logic of its own.
 */
#region Using directives
using Melmedex.Core.Commands;
#endregion

namespace Melmedex.Rom.Events
{
  public class SnapshotCacheInvalidatedEventArgs : SolverSystemEventArgs
  {
    /// <summary>
    /// Passes context and system straight to the base; internal, so only this assembly constructs
    /// it.
    /// </summary>
    internal SnapshotCacheInvalidatedEventArgs(IFullContext context, string system) : base(context, system)
    {
    }
  }
}
