/*
 * Builds a zip archive for one solver system's ROM. Execute checks the two required string
 * parameters, then collects the solver file paths and the ROM file paths, adding a mesh file when
 * no selected ROM file has the mesh extension. It also collects two platform binary lists, but
 * only when IncludeApiBinaries is set, and passes everything to CreateArchive. Each data reference
 * becomes a path by reading the "LocalLocation" property from GetFileEntityPropertiesQuery.
 * CreateArchive writes each group under its own folder and then adds a license entry, advancing
 * the progress monitor by one step for each file.
 */
using System.IO;
using ICSharpCode.SharpZipLib.Zip;
using ICSharpCode.SharpZipLib.Core;

using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

using Melmedex.Core;
using Melmedex.Core.Locale;
using Melmedex.Core.Messaging;
using Melmedex.Core.DataModel;
using Melmedex.Core.FileManagement;
using Melmedex.Core.FileManagement.Queries;
using Melmedex.Core.Commands;
using Melmedex.Core.ProgressMonitoring;

using Melmedex.Rom.Queries;
using Melmedex.Rom.DataObjects;
using Melmedex.Rom.Utilities;
using Melmedex.Rom.Interop.Common;
using Melmedex.Rom.Interop.Snapshot;
using Melmedex.Utilities;

namespace Melmedex.Rom.Commands
{
  /// <summary>
  /// Creates an archive that contains:
  ///   - the provided ROM files
  ///   - the ROM mesh file registered to the ROM Addin
  ///   - the solver files of the given solver system
  ///   - (optional)the binaries of the ROM API.
  /// </summary>
  [Command]
  public class ExportRomArchiveCommand : ICommand
  {
    public const string SolverFolderName = "Solver";
    public const string RomFolderName = "ROM";

    public static readonly string LinuxBinaryFolderName = "bin/Linux64";
    public static readonly string WindowsBinaryFolderName = "bin/Win64";

    /// <summary>
    /// Produces a "description|pattern" filter string, with the archive extension filled in at both
    /// {0} places.
    /// </summary>
    public static readonly string FileFilter = Message.Format("ROM Files (*.{0})|*.{0}", Constants.RomArchiveFileExtension);

    /// <summary>
    /// Every ROM file whose name ends with the mesh extension is stored under this fixed name
    /// inside the ROM folder.
    /// </summary>
    public static string MeshFileNameInArchive = Path.ChangeExtension("mesh", Constants.MeshFileExtension);

    // Command inputs
    [Parameter] public string SolverSystemId;
    [Parameter] public DataReferenceSet RomFiles;
    /// <summary>The path to the archive to create.</summary>
    [Parameter] public string ArchivePath;
    /// <summary>Indicates if binaries of the ROM API must be included.</summary>
    [Parameter(IsOptional = true, Default = false)] public bool IncludeApiBinaries;
    // Command implementation
    public void Execute(IFullContext context)
    {
      // Whitespace-only values are rejected like null ones, and both cases throw
      // ArgumentNullException.
      if (string.IsNullOrWhiteSpace(SolverSystemId)) throw new ArgumentNullException(nameof(SolverSystemId));
      if (string.IsNullOrWhiteSpace(ArchivePath)) throw new ArgumentNullException(nameof(ArchivePath));

      // GetSolverFiles returns a deferred Select, so its file queries run only when CreateArchive
      // enumerates the sequence: once when counting and again when writing.
      CreateArchive(context.ProgressMonitor, ArchivePath, GetSolverFiles(context), GetRomFiles(context),
        IncludeApiBinaries ? GetLinuxBinaries() : Enumerable.Empty<string>(),
        IncludeApiBinaries ? GetWindowsBinaries() : Enumerable.Empty<string>());
    }

    // Gets a list of all the solver files of the given solver system
    private IEnumerable<string> GetSolverFiles(IFullContext context)
    {
      var fileReferences = GetSolverFilesForResumeInvoker.InvokeAndWait(context, SolverSystemId);
      // Each solver file reference is resolved through a separate query call, and the result is
      // cast from the property bag to a string path.
      return fileReferences.Select(fileReference => (string)GetFileEntityPropertiesQuery.InvokeAndWait(context, fileReference)["LocalLocation"]);
    }

    // Gets the ROM mesh file that is registered to the ROM Addin
    private string GetMeshFile(IFullContext context)
    {
      // Prefers the processed mesh. Otherwise it processes the raw mesh and uses the result, and
      // falls back to the raw mesh if processing throws. If there is no mesh at all, it warns and
      // returns null.
      var solverSystemHandler = SolverSystemHandlerDataObject.GetSolverSystemHandler(context, SolverSystemId);
      if (solverSystemHandler.ProcessedMeshFile != null)
        return (string)GetFileEntityPropertiesQuery.InvokeAndWait(context, solverSystemHandler.ProcessedMeshFile)["LocalLocation"];
      else if (solverSystemHandler.MeshFile != null)
      {
        try
        {
          solverSystemHandler.ProcessSolverMesh(context, false);
          return (string)GetFileEntityPropertiesQuery.InvokeAndWait(context, solverSystemHandler.ProcessedMeshFile)["LocalLocation"];
        }
        catch (Exception ex)
        {
          // Any exception from processing or from the lookup after it is downgraded to a warning,
          // and the exception text is passed as the message detail.
          Session.PublishMessage(context, MessageType.Warning, "ROMExportCantPostProcess", RomFolderName, Message.Format("When exporting a ROM, the mesh could not be processed. "+
            "It might not be displayable by other applications."), ex.Message);
          return (string)GetFileEntityPropertiesQuery.InvokeAndWait(context, solverSystemHandler.MeshFile)["LocalLocation"];
        }  
      }
      else
        Session.PublishMessage(context, MessageType.Warning, "ROMExportNoMesh", RomFolderName, Message.Format("When exporting a ROM, no mesh files were found. " +
          "The ROM will not be displayable by other applications."), string.Empty);

      // Reached only when both mesh references are null. GetRomFiles treats the null as nothing to
      // add.
      return null;
    }

    // Gets the selected ROM files followed by the ROM's mesh file if it's not already included
    private IEnumerable<string> GetRomFiles(IFullContext context)
    {
      // ToList materializes the paths so the mesh path can be appended, and so later enumerations
      // do not query again.
      var romFiles = RomFiles.Select(fileReference => (string)GetFileEntityPropertiesQuery.InvokeAndWait(context, fileReference)["LocalLocation"]).ToList();
      // Detection is by suffix only, with no dot check, so any path ending in the extension text
      // counts as a mesh. When one is found, the registered mesh is not looked up.
      var containsMesh = romFiles.Any(path => path.EndsWith(Constants.MeshFileExtension));
      if (!containsMesh)
      {
        var meshFilePath = GetMeshFile(context);
        if (!string.IsNullOrEmpty(meshFilePath))
          romFiles.Add(meshFilePath);
      }
      return romFiles;
    }

    // Get the windows binaries that should be included with the ROM
    private IEnumerable<string> GetWindowsBinaries()
    {
      // Ships the assembly that defines Snapshot together with the native Windows API library
      // found under the install root at Addins/ROM/bin/Win64.
      var addinAssembly = Assembly.GetAssembly(typeof(Snapshot));
      var apiFile = Path.Combine(Path.Combine(ApplicationConfiguration.DefaultConfiguration.WorkbenchInstallRootDirectoryPath, "Addins", RomFolderName, "bin"), "Win64", "Rom.Api.dll");
      return new List<string> { addinAssembly.Location, apiFile };
    }

    // Get the linux binaries that should be included with the ROM
    private IEnumerable<string> GetLinuxBinaries()
    {
      // Same pattern as the Windows list, but it points to the Linux shared library under
      // bin/Linux64.
      var addinAssembly = Assembly.GetAssembly(typeof(Snapshot));
      var apiFile = Path.Combine(Path.Combine(ApplicationConfiguration.DefaultConfiguration.WorkbenchInstallRootDirectoryPath, "Addins", RomFolderName, "bin"), "Linux64", "libRom.Api.so");
      return new List<string> { addinAssembly.Location, apiFile };
    }

    // Creates an archive that contains the given files
    private void CreateArchive(IProgressMonitor progressMonitor, string targetPath, IEnumerable<string> solverFiles, IEnumerable<string> romFiles, IEnumerable<string> linuxBinaryFiles, IEnumerable<string> windowsBinaryFiles)
    {
      // Removes any earlier file at the target path before the archive is created there.
      if (File.Exists(targetPath))
          File.Delete(targetPath);

      // The +1 is the license entry. For example, 3 solver files, 2 ROM files and no binaries give
      // 6 steps. With binaries, each list adds 2 more.
      var filesCount = solverFiles.Count() + romFiles.Count() + linuxBinaryFiles.Count() + windowsBinaryFiles.Count() + 1;

      // Abort and interrupt are turned off for the whole archive run.
      progressMonitor.CanAbort = false;
      progressMonitor.CanInterrupt = false;

      progressMonitor.BeginTask(Message.Format("Creating ROM archive..."), Convert.ToDouble(filesCount));

      try
      {
        // All entries, the license included, are written inside this using block, so they are
        // added before the archiver is disposed.
        using (var archiver = ZipArchiver.Create(targetPath))
        {
          foreach (var filePath in solverFiles)
          {
            var fileName = Path.GetFileName(filePath);
            progressMonitor.TaskDetails = Message.Format("Compressing file: {0}", fileName);
            archiver.CreateEntryFromFile(filePath, Path.Combine(SolverFolderName, fileName));
            progressMonitor.UpdateTask(1);
          }

          foreach (var filePath in romFiles)
          {
            var fileName = Path.GetFileName(filePath);
            // Renames the mesh so its name inside the archive is always MeshFileNameInArchive,
            // whatever its local name was.
            if (fileName.EndsWith(Constants.MeshFileExtension))
              fileName = MeshFileNameInArchive;
            progressMonitor.TaskDetails = Message.Format("Compressing file: {0}", fileName);
            archiver.CreateEntryFromFile(filePath, Path.Combine(RomFolderName, fileName));
            progressMonitor.UpdateTask(1);
          }

          foreach (var filePath in linuxBinaryFiles)
          {
            var fileName = Path.GetFileName(filePath);
            progressMonitor.TaskDetails = Message.Format("Compressing file: {0}", fileName);

            // Only FileNotFoundException is swallowed. Any other failure stops the export.
            try
            {
              // Binaries that are not present are skipped
              archiver.CreateEntryFromFile(filePath, Path.Combine(LinuxBinaryFolderName, fileName));
            }
            catch (FileNotFoundException)
            {
            }
            // The step is counted even when the file was skipped, so the progress total still
            // matches filesCount.
            progressMonitor.UpdateTask(1);
          }

          foreach (var filePath in windowsBinaryFiles)
          {
            var fileName = Path.GetFileName(filePath);
            progressMonitor.TaskDetails = Message.Format("Compressing file: {0}", fileName);
            
            try
            { 
              // Binaries that are not present are skipped
              archiver.CreateEntryFromFile(filePath, Path.Combine(WindowsBinaryFolderName, fileName));
            }
            catch (FileNotFoundException)
            {
            }
            // As with the Linux binaries, a missing file still uses up its progress step.
            progressMonitor.UpdateTask(1);
          }

          // Add the default license file
          progressMonitor.TaskDetails = Message.Format("Compressing file: {0}", "License.txt");
          // The license text is read from LicenseFile as a stream and stored at the archive root,
          // not inside a folder.
          using (var stream = LicenseFile.GetContent())
          {
            archiver.CreateEntryFromStream(stream, "License.txt");
          }
          progressMonitor.UpdateTask(1);
        }
      }
      finally
      {
        // Runs even when an entry fails, so the task begun above is always ended.
        progressMonitor.EndTask();
      }
    }
  }
}
