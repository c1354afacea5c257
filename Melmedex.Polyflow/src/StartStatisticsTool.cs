using Melmedex.Core.Commands;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.Units;
using Melmedex.Utilities;
using Melmedex.UI.Toolkit;

namespace Melmedex.Polyflow
{
  /// <summary>
  /// Starts Polystat given a Polyflow Solution Container
  /// <example> 
  /// <code>
  ///     solution1.StartStatisticsTool()
  /// </code>
  ///     This command will launch the statistical analyzer tool (Polystat) on the selected Solution cell. 
  /// </example>
  /// </summary>
  [Command("StartStatisticsTool", Namespace = "Polyflow")]
  [DataContainerMethodForJournaling("Melmedex.Polyflow.Addin:PolyflowSolution", "StartStatisticsTool")]
  public partial class StartStatisticsTool
  {
    [Parameter(Description = "Command argument giving the Polyflow Solution Container")]
    public DataContainerReference SolutionContainer;

    public void Execute(IFullContext context)
    {
      // The cast throws InvalidCastException if the helper returns a non-null object that is not a
      // PolyflowSolution.
      PolyflowSolution currentContainer = (PolyflowSolution)Utilities.GetPolyflowResObject(SolutionContainer, context);
      // A null result means the container does not resolve to a solution, and the command returns
      // silently.
      if (currentContainer == null)
        return;

      currentContainer.StartPolystat(context);
    }

  }

}
