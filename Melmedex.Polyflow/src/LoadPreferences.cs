using Melmedex.Core.Commands;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.Units;
using Melmedex.UI.Toolkit;
using Melmedex.Core.DataSpecs;

namespace Melmedex.Polyflow
{
  /// <summary>
  /// Load preferences file for Polydata given a Polyflow Setup Container
  /// or for Polyflow given a Polyflow Solution Container
  /// <example> 
  /// This command applies to Setup and Solution cells.
  /// <code>
  ///     setup1.LoadPreferences(FilePath="config_polydata.p3rc")
  /// </code>
  ///     This command will load the preference file of the selected Setup cell. 
  /// <code>
  ///     solution1.LoadPreferences(FilePath="config_polyflow.p3rc")
  /// </code>
  ///     This command will load the preference file of the selected Solution cell. 
  /// </example>
  /// </summary>
  [Command("LoadPreferences", Namespace = "Polyflow", Exposure = ExposureLevel.Hidden)]
  [DataContainerMethodForJournaling("Melmedex.Polyflow.Addin:PolyflowSetup", "LoadPreferences")]
  [DataContainerMethodForJournaling("Melmedex.Polyflow.Addin:PolyflowSolution", "LoadPreferences")]
  public class LoadPreferences
  {
    [Parameter(Description = "Command argument giving the Polyflow Container")]
    public DataContainerReference Container;

    /// <summary>
    /// FilePath is passed on unchecked, so it should be an absolute path.
    /// </summary>
    [Parameter(Description = "Input : preferences filepath (absolute path) in the format readable by polypref !", SpecType = typeof(FilePathSpec))]
    public string FilePath;

    /// <summary>
    /// A container is expected to be either a Setup or a Solution, so at most one branch below
    /// normally applies. If both lookups return null, the command does nothing and raises no error.
    /// </summary>
    public void Execute(IFullContext context)
    {
      // The cast assumes the helper returns a PolydataRc or null; any other type would throw
      // InvalidCastException.
      PolydataRc polydataRc = (PolydataRc)Utilities.GetPolydataRcObject(Container, context);

      if (polydataRc != null)
      {
        // InitFile comes before CopyFile in both branches, so the preferences target is set up
        // before FilePath is copied into it.
        polydataRc.InitFile(context);
        polydataRc.CopyFile(context, FilePath);
      }

      // This lookup runs even when the Polydata branch has already handled the container.
      PolyflowRc polyflowRc = (PolyflowRc)Utilities.GetPolyflowRcObject(Container, context);

      if (polyflowRc != null)
      {
        //Copy content
        polyflowRc.InitFile(context);
        polyflowRc.CopyFile(context, FilePath);
      }
    }
  }

}
