/*
 * Imports a ROM evaluation archive for a solver system that is already registered. It checks the
 * archive path and the solver system handler, clears leftover consumption files, then unpacks the
 * zip. Entries in the archive's Solver folder go to a ROM subfolder of the user files directory
 * named after the solver system id. Entries in its ROM folder go to the path from
 * Files.GetSystemFullPath. The extracted ROM files are registered with the handler for
 * consumption, while the solver file paths are returned through SolverFiles for the caller to
 * handle.
 */
using Melmedex.Core.Commands;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.FileManagement.Queries;
using Melmedex.Core.Locale;
using Melmedex.Rom.DataObjects;
using Melmedex.Rom.Utilities;
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;

namespace Melmedex.Rom.Commands
{
    [Command]
    public class ImportRomArchiveCommand : ICommand
    {
        /// <summary>
        /// Uses the same file filter as the export command, so both commands work with the same
        /// archive type.
        /// </summary>
        public static readonly string FileFilter = ExportRomArchiveCommand.FileFilter;

        [Parameter]
        [ParameterTypeOverrideCS("string?")]
        public string SolverSystemId;

        [Parameter]
        [ParameterTypeOverrideCS("string?")]
        public string ArchivePath;

        [Parameter(IsReturnValue = true)]
        public Output<List<string>> SolverFiles;

        public void Execute(IFullContext context)
        {
            if (string.IsNullOrWhiteSpace(ArchivePath))
                throw new ArgumentNullException(nameof(ArchivePath));

            // A null handler means the solver system was never registered, so the import stops
            // before any files are cleared or written.
            SolverSystemHandlerDataObject solverSystemHandler = SolverSystemHandlerDataObject.GetSolverSystemHandler(context, SolverSystemId);
            if (solverSystemHandler == null)
                throw new Exception(Message.Format("Before importing a ROM evaluation archive, the solver system must be registered using the command RegisterSolverSystem."));

            //delete previous call step information data (if any left, can happen due to different kind of failures)
            solverSystemHandler.ClearConsumptionFiles(context);

            //unpack the archive is the solver files directory
            //all rom files go the figment directory
            List<string> solverFiles, romFiles;
            // The two destinations keep solver files under <user files>/ROM/<SolverSystemId>,
            // apart from the ROM files placed in the system folder.
            string solverFilesDestination = Path.Combine(GetUserFilesDirectoryQuery.InvokeAndWait(context), "ROM", SolverSystemId);
            string RomFilesDestination = Melmedex.Rom.Utilities.Files.GetSystemFullPath(context, SolverSystemId);
            ExtractArchive(ArchivePath, solverFilesDestination, RomFilesDestination, out solverFiles, out romFiles);

            //register all the rom files for this call step
            solverSystemHandler.RegisterFilesForConsumption(context, romFiles);

            //return the archive files to be registered by the caller.
            Output.SetIfNotNull(SolverFiles, solverFiles);
        }

        /// <summary>
        /// Sorts file entries by their immediate parent folder. Solver/a.bin goes to
        /// solverFilesDestination and ROM/b.rom goes to romFilesDestination. Root entries, other
        /// folders and deeper paths such as ROM/sub/c.rom have a different parent, so they are
        /// skipped.
        /// </summary>
        private static void ExtractArchive(string archivePath,
            string solverFilesDestination, string romFilesDestination,
            out List<string> solverFiles, out List<string> romFiles)
        {
            solverFiles = new List<string>();
            romFiles = new List<string>();

            using (ZipArchive archive = ZipArchive.Open(archivePath, ZipArchiveMode.Read))
            {
                foreach (ICSharpCode.SharpZipLib.Zip.ZipEntry entry in archive.Entries)
                {
                    if (!entry.IsFile)
                        continue;

                    string parentFolder = Path.GetDirectoryName(entry.Name);
                    if (parentFolder == "Solver")
                    {
                        string filePath = ExtractFile(archive, entry, solverFilesDestination);

                        // ExtractFile returns null when the destination is blank, so such entries
                        // are left out of the list.
                        if (!string.IsNullOrWhiteSpace(filePath))
                            solverFiles.Add(filePath);
                    }
                    else if (parentFolder == "ROM")
                    {
                        string filePath = ExtractFile(archive, entry, romFilesDestination);

                        if (!string.IsNullOrWhiteSpace(filePath))
                            romFiles.Add(filePath);
                    }
                }
            }
        }

        /// <summary>
        /// Writes one entry into destinationFolder under its bare file name, creating the folder
        /// when needed. A file of the same name already there is overwritten by File.Create.
        /// </summary>
        private static string ExtractFile(ZipArchive archive, ICSharpCode.SharpZipLib.Zip.ZipEntry entry, string destinationFolder = null)
        {
            if (string.IsNullOrWhiteSpace(destinationFolder))
                return null;

            Directory.CreateDirectory(destinationFolder);

            string fileName = Path.GetFileName(entry.Name);
            fileName = Path.Combine(destinationFolder, fileName);

            // Both streams are disposed right after the copy, so the file is closed before its
            // path is returned for registration.
            using (var inputStream = archive.GetInputStream(entry))
            using (var outputStream = File.Create(fileName))
            {
                inputStream.CopyTo(outputStream);
            }

            return fileName;
        }
    }
}
