/*
 * Event argument subclass that adds nothing beyond what SolverSystemEventArgs stores.
 */
#region Using directives
using Melmedex.Core.Commands;
#endregion

namespace Melmedex.Rom.Events
{
  public class ProducingSolverSystemAddedEventArgs : SolverSystemEventArgs
  {
    /// <summary>
    /// Because this is internal, only code in this assembly can construct it.
    /// </summary>
    internal ProducingSolverSystemAddedEventArgs(IFullContext context, string system) : base(context, system)
    {
    }
  }
}
