/*
 * Refreshes a Polyflow solution. It resolves the solution container and the solution object from
 * the Container argument. If a listing file exists, it backs that file up and then resets it.
 * Finally it signals the container as refreshed while holding a write lock.
 */
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.ProgressMonitoring;
using Melmedex.Core.DataSpecs;
using Melmedex.Polyflow;
using Melmedex.Core.FileManagement.Commands;
using Melmedex.Utilities;
using Melmedex.Addins.Infrastructure;
using System;
using System.IO;

namespace Melmedex.Polyflow
{
  /// <summary>
  /// Refreshes the Polyflow Solution container
  /// </summary>
  [Command(Exposure = ExposureLevel.Private, Namespace = "Polyflow")]
  [DataContainerMethodForJournaling("Melmedex.Polyflow.Addin:PolyflowSolution", "RefreshSolution")]
  public class RefreshSolution : Melmedex.Core.Commands.ICommand
  {
    /// <summary>Command argument giving the Polyflow Solution container</summary>
    [Parameter]
    public DataContainerReference Container;
    public void Execute(IFullContext context)
    {
      Console.WriteLine(" In RefreshSolution:Execute .. ");
      var polyflowSolutionContainer = context.Project.GetContainerObject(Container, Addin.polyflowResContainerKey) as PFLContainer;
      var polyflowSol = Utilities.GetPolyflowResObject(Container, context) as PolyflowSolution;

      // Without a solution object, nothing is backed up or signalled.
      if (polyflowSol == null)
        return;

      string lstFile = polyflowSol.getLstFileName(context);
      // The backup is taken before the reset, so the prior listing contents survive it.
      if (File.Exists(lstFile))
      {
        // make backup of listing file
        Addin.BackupFile(context, lstFile);
        polyflowSol.ResetListingFile(context);
      }

      // The refresh signal is raised while holding the write lock on the same container it was
      // resolved from.
      using (context.ContainerWriteLock(Container))
      {
        polyflowSolutionContainer.SignalRefreshed();
      }
      
      Console.WriteLine(" Out RefreshSolution:Execute .. ");
    }
  }
}
