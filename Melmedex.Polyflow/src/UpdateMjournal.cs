/*
 * Declares a hidden Polyflow command that takes two hidden parameters: a reference to a Polyflow
 * Setup container and a reference to a Polyflow Solution container.
 */
using Melmedex.Core.Commands;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.Units;
using Melmedex.UI.Toolkit;
using System.Windows.Forms;
using Melmedex.Utilities;
using Melmedex.Core.ProgressMonitoring;

namespace Melmedex.Polyflow
{
  /// <summary>
  /// Journaled under the method name UpdateJournalFile, not UpdateMjournal, on both the Setup and
  /// Solution container types.
  /// </summary>
  [Command("UpdateMjournal", Namespace = "Polyflow", Exposure = ExposureLevel.Hidden)]
  [DataContainerMethodForJournaling("Melmedex.Polyflow.Addin:PolyflowSetup", "UpdateJournalFile")]
  [DataContainerMethodForJournaling("Melmedex.Polyflow.Addin:PolyflowSolution", "UpdateJournalFile")]
  public class UpdateMjournal
  {
    [Parameter(Description = "PolyflowSetup", Hidden = true)]
    public DataContainerReference ContainerPolyflowSetup;

    [Parameter(Description = "PolyflowSolution", Hidden = true)]
    public DataContainerReference ContainerPolyflowSolution;
  }

  

}
