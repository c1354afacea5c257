/*
 * Clears the external data output attached to a Polyflow solution container by releasing its
 * transfer file and each input file. For each referenced file, the disk path is read under a read
 * lock on that file's own container. The file is then disassociated from the solution container
 * and unregistered, and its path is deleted from disk if it still exists. Afterwards the
 * transfer-file reference is nulled and the input-file list is replaced with an empty one.
 */
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.ProgressMonitoring;
using Melmedex.Core.DataSpecs;
using Melmedex.Polyflow;
using Melmedex.Core.FileManagement.Commands;
using Melmedex.Utilities;
using Melmedex.Addins.Infrastructure;
using System;
using System.IO;
using System.Collections.Generic;

namespace Melmedex.Polyflow
{
  /// <summary>
  /// Reset the content of the ExternalDataOutput object stored in the Solution cell
  /// </summary>
  [Command(Exposure = ExposureLevel.Private, Namespace = "Polyflow")]
  [DataContainerMethodForJournaling("Melmedex.Polyflow.Addin:PolyflowSolution", "ResetExternalDataOutput")]
  public partial class ResetExternalDataOutput : Melmedex.Core.Commands.ICommand
  {
    /// <summary>Command argument giving the Polyflow Solution container</summary>
    [Parameter]
    public DataContainerReference Container;
    public void Execute(IFullContext context)
    {
      // -------------------------------------------------------
      // Get existing ExternalDataOutput object attached to solution component
      //
      var polyflowSolutionContainer = context.Project.GetContainerObject(Container, Addin.polyflowResContainerKey) as PFLContainer;
      Melmedex.Addins.Infrastructure.ExternalDataDataTransfer.ExternalDataOutput externalDataOutput = Utilities.GetExternalDataOutputObject(Container, context) as Melmedex.Addins.Infrastructure.ExternalDataDataTransfer.ExternalDataOutput;

      // -------------------------------------------------------
      // Dereference, delete and destroy previous transfer file if any
      //
      Console.WriteLine(" Resetting ExternalDataOutput ... ");

      // The transfer reference is copied out under a read lock so the later steps work on that one
      // captured value.
      DataReference previousTransferFile = null;
      using (context.ContainerReadLock(Container))
      {
        previousTransferFile = externalDataOutput.TransferFile;
      }
      string previousTransferFileFullName = null;
      if (previousTransferFile != null)
      {
        try
        {
          using (context.ContainerReadLock(previousTransferFile.Container))
          { 
            // The Location path is read before disassociating and unregistering, so it is still at
            // hand for deleting the file afterward.
            previousTransferFileFullName = context.Project.GetProperty(previousTransferFile, "Location") as string;
          }
          Melmedex.Core.FileManagement.Commands.DisassociateFileWithContainerCommand.InvokeAndWait(context, previousTransferFile, Container);
          Melmedex.Core.FileManagement.Commands.UnregisterFileCommand.InvokeAndWait(context, previousTransferFile, true, true);
          using (context.ContainerWriteLock(Container))
          {
            externalDataOutput.TransferFile = null;
          }
        }
        catch (Exception)
        {
          // at least we tried - dereference it
          using (context.ContainerWriteLock(Container))
          {
            // If any step fails, the reference is still cleared; the file is deleted below only if
            // its path was read before the failure.
            externalDataOutput.TransferFile = null;
          }
        }
      }
      // delete file
      if ((previousTransferFileFullName != null) && File.Exists(previousTransferFileFullName))
      {
        File.Delete(previousTransferFileFullName);
      }

      // -------------------------------------------------------
      // Dereference, delete and destroy previous input files, if any
      //
      List<DataReference> emptyInputFileList = new List<DataReference>();
      foreach (DataReference inputFileRef in externalDataOutput.InputFiles)
      {
        string previousAssociatedFileFullName = null;

        // Null entries in InputFiles are skipped.
        if (inputFileRef == null)
          continue;
        // A failure while releasing one input file is swallowed so the remaining entries are still
        // processed.
        try
        {
          using (context.ContainerReadLock(inputFileRef.Container))
          {
            previousAssociatedFileFullName = context.Project.GetProperty(inputFileRef, "Location") as string;
          }
          Core.FileManagement.Commands.DisassociateFileWithContainerCommand.InvokeAndWait(context, inputFileRef, Container);
          Core.FileManagement.Commands.UnregisterFileCommand.InvokeAndWait(context, inputFileRef, true, true);
        }
        catch (Exception)
        {
        }
        // delete file
        if ((previousAssociatedFileFullName != null) && File.Exists(previousAssociatedFileFullName))
        {
          // Deletion happens even when the release failed, provided the path was obtained first.
          File.Delete(previousAssociatedFileFullName);
        }
      }
      // The list is replaced rather than edited in place, leaving no references to the released
      // files.
      externalDataOutput.InputFiles = emptyInputFileList;

      Console.WriteLine(" Resetting ExternalDataOutput ... done!");
    }
  }
}
