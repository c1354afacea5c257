/*
 * Event argument subclass with no members of its own beyond SolverSystemEventArgs.
 */
#region Using directives
using Melmedex.Core.Commands;
#endregion

namespace Melmedex.Rom.Events
{
  public class ProducingSolverSystemRemovedEventArgs : SolverSystemEventArgs
  {
    /// <summary>
    /// Internal, so instances can only be created within this assembly.
    /// </summary>
    internal ProducingSolverSystemRemovedEventArgs(IFullContext context, string system) : base(context, system)
    {
    }
  }
}
