/*
 * Treats a named directory, or a wildcard pattern of directories and files, as one task file whose
 * contents are read from disk only when they are enumerated. GetDirectories and GetMatchingFiles
 * resolve the name against a working directory, and GetFiles joins their results into every file
 * involved. ExpandWildCards turns that into one plain TaskFileInfo per file, and PerformOperation
 * rebuilds the directory tree at a destination before copying or moving the files. Every new
 * instance made for another owner or name keeps the same InquireFileInfo.
 */
namespace Melmedex.Addins.Infrastructure.Solving.Sandboxing.TaskFiles
{
    #region Using Directives

    using System.Collections.Generic;
    using System.IO;
    using Melmedex.Addins.Infrastructure.Interfaces;
    using Melmedex.Addins.Infrastructure.Solving.Data;
    using Melmedex.Addins.Infrastructure.Solving.Interfaces;
    using Melmedex.Addins.Infrastructure.Solving.Rsm;
    using Melmedex.JobManager;

    #endregion Using Directives

    /// <summary>
    /// A directory (or a wildcard of directories and files, "*" being everything) that takes part
    /// in a SolverTaskSandbox's input or output with all it holds.
    /// </summary>
    public class TaskDirectoryInfo : TaskFileInfo
    {
        /// <summary>
        /// Without inquire information the directory carries no tag and is handled as a plain task
        /// file.
        /// </summary>
        internal TaskDirectoryInfo(IOwnWorkingDirectory workingDirectory, string directoryName)
            : this(workingDirectory, directoryName, null)
        {
        }

        /// <summary>
        /// The root is the owner's own working directory, so names are resolved inside it.
        /// </summary>
        internal TaskDirectoryInfo(IOwnWorkingDirectory workingDirectory, string directoryName, InquireFileInfo inquireFileInfo)
            : this(workingDirectory, workingDirectory.WorkingDirectory, directoryName, inquireFileInfo)
        {
        }

        /// <summary>
        /// Lets a subclass resolve names under a root other than the owner's working directory. The
        /// file type is fixed to Normal for every directory.
        /// </summary>
        protected TaskDirectoryInfo(IOwnWorkingDirectory workingDirectory, string rootDirectory, string directoryName, InquireFileInfo inquireFileInfo)
            : base(workingDirectory, rootDirectory, directoryName, FileType.Normal, inquireFileInfo)
        {
        }

        internal override bool IsDirectory
        {
            get { return true; }
        }

        /// <summary>
        /// A wildcard yields every file below it, one entry each, so that exclusions can be taken out file by file.
        /// </summary>
        internal override IEnumerable<TaskFileInfo> ExpandWildCards()
        {
            // Enumeration is lazy, so the disk is read only when the caller iterates. Each file
            // becomes a non-directory TaskFileInfo named by its path relative to RootDirectory,
            // and it keeps this entry's file type and InquireFileInfo.
            foreach (var file in GetFiles())
            {
                yield return new TaskFileInfo(Owner, RsmUtilities.GetFilePathRelativeToDirectory(file.FullName, RootDirectory), FileType, InquireFileInfo);
            }
        }

        /// <summary>
        /// Re-rooting reuses DestinationFileName as the name under the new owner, while the two
        /// members below take the name they are given.
        /// </summary>
        internal override TaskFileInfo NewReRootedTaskFile(IOwnWorkingDirectory workingDirectory)
        {
            return new TaskDirectoryInfo(workingDirectory, DestinationFileName, InquireFileInfo);
        }

        internal override TaskFileInfo NewTaskFileInfo(IOwnWorkingDirectory workingDirectory, string fileName)
        {
            return new TaskDirectoryInfo(workingDirectory, fileName, InquireFileInfo);
        }

        internal override TaskFileInfo CloneTaskFile(IOwnWorkingDirectory newWorkingDirectory, string fileName)
        {
            return new TaskDirectoryInfo(newWorkingDirectory, fileName, InquireFileInfo);
        }

        /// <summary>
        /// Directories are stored through TaskDirectoryStorage, not through the storage object used
        /// for single files.
        /// </summary>
        internal override TaskFileStorage CreateStorageObject(IOwnWorkingDirectory owner)
        {
            return new TaskDirectoryStorage(owner, this);
        }

        internal override bool ExistsInDirectory(IOwnWorkingDirectory destinationDirectory)
        {
            // Directory.Exists is false for a path that still holds a wildcard, so for a pattern
            // the parent directory is checked instead. For example, DestinationFileName
            // "results\run*" checks <dest>\results, and "*" alone checks <dest> itself.
            string path = IsWildCard ? Path.GetDirectoryName(Path.Combine(destinationDirectory.WorkingDirectory, DestinationFileName)) : Path.Combine(destinationDirectory.WorkingDirectory, DestinationFileName);
            return Directory.Exists(path);
        }

        /// <summary>
        /// The directories the name stands for under the given directory: the one named, or those matching the wildcard.
        /// </summary>
        protected override IEnumerable<DirectoryInfo> GetDirectories(string workingDirectory)
        {
            // For "out\case*" the parent is <working>\out. For "*" the directory part is empty, so
            // the parent is the working directory itself. The ?? guards against a null directory
            // part.
            string parent = Path.Combine(workingDirectory, Path.GetDirectoryName(FileName) ?? string.Empty);
            if (!Directory.Exists(parent))
            {
                // A missing parent yields no directories rather than an exception.
                yield break;
            }

            if (IsWildCard)
            {
                // Only directories directly inside the parent are matched against the pattern's
                // last segment. Deeper levels are reached through recursion in GetFiles and
                // PerformOperation.
                foreach (var directory in Directory.GetDirectories(parent, Path.GetFileName(FileName), SearchOption.TopDirectoryOnly))
                {
                    yield return new DirectoryInfo(directory);
                }
            }
            else if (Directory.Exists(Path.Combine(workingDirectory, FileName)))
            {
                // A non-wildcard name yields at most the one directory it names, and only if that
                // directory exists.
                yield return new DirectoryInfo(Path.Combine(workingDirectory, FileName));
            }
        }

        /// <summary>
        /// Every file below the directories, and for a wildcard also the files beside them that match it.
        /// </summary>
        protected override IEnumerable<FileInfo> GetFiles(string workingDirectory)
        {
            // Loose files that match a wildcard come first, then the contents of the directories.
            // For "out*" with a file outlog.txt and a directory output, the result is outlog.txt
            // and then every file under output.
            foreach (var file in GetMatchingFiles(workingDirectory))
            {
                yield return file;
            }

            foreach (var directory in GetDirectories(workingDirectory))
            {
                // AllDirectories returns files at every depth, but empty directories produce
                // nothing here. That is why PerformOperation creates the directories separately.
                foreach (var file in directory.GetFiles("*", SearchOption.AllDirectories))
                {
                    yield return file;
                }
            }
        }

        /// <summary>
        /// For a wildcard, the files beside the matching directories that match it; otherwise none.
        /// </summary>
        protected IEnumerable<FileInfo> GetMatchingFiles(string workingDirectory)
        {
            // The parent is computed exactly as in GetDirectories, so both methods search the same
            // place.
            string parent = Path.Combine(workingDirectory, Path.GetDirectoryName(FileName) ?? string.Empty);
            if (IsWildCard && Directory.Exists(parent))
            {
                // Top level only. Files deeper down are reached through the matching directories
                // instead.
                foreach (var file in Directory.GetFiles(parent, Path.GetFileName(FileName), SearchOption.TopDirectoryOnly))
                {
                    yield return new FileInfo(file);
                }
            }
        }

        /// <summary>
        /// Recreates the directories (empty ones too) and copies or moves each file below them, keeping the relative layout.
        /// </summary>
        protected override void PerformOperation(IOwnWorkingDirectory destinationDirectory, CopyFileMode fileMode, ICustomTaskFileInfoCopier customCopier, bool removeReadOnlyFromDestination)
        {
            var sourceRoot = new DirectoryInfo(RootDirectory);
            var destinationRoot = new DirectoryInfo(destinationDirectory.WorkingDirectory);
            // Every subdirectory at any depth is recreated, and then the directory itself, so
            // empty folders also appear at the destination.
            foreach (var directory in GetDirectories(RootDirectory))
            {
                foreach (var subDirectory in directory.GetDirectories("*", SearchOption.AllDirectories))
                {
                    SolverTaskSandbox.CreateDirectoryTree(sourceRoot, subDirectory, destinationRoot);
                }

                SolverTaskSandbox.CreateDirectoryTree(sourceRoot, directory, destinationRoot);
            }

            // The files are listed into a List before any is copied or deleted, so a move does not
            // change the directories while their lazy enumeration is still running.
            foreach (var file in new List<FileInfo>(GetFiles(RootDirectory)))
            {
                // The custom copier is used only when the mode asks for it and a copier is
                // present. If the mode is CustomCopier but the copier is null, the file falls
                // through to an ordinary copy. Files copied by the custom copier are never deleted
                // from the source.
                if (fileMode == CopyFileMode.CustomCopier && customCopier != null)
                {
                    string destination = Path.Combine(SolverTaskSandbox.CreateDirectoryTree(sourceRoot, file.Directory, destinationRoot).FullName, file.Name);
                    customCopier.CopyTo(file.FullName, destination, true, removeReadOnlyFromDestination);
                    continue;
                }

                CopyFileFromSourceToDestination(file, file.Name, sourceRoot, destinationRoot, true, true, removeReadOnlyFromDestination);
                // Both move modes copy the file first and delete the source afterwards, so a
                // failed delete still leaves a copy at the destination.
                if (fileMode == CopyFileMode.Move || fileMode == CopyFileMode.MoveIfErrorCopy)
                {
                    try
                    {
                        file.Delete();
                    }
                    catch (IOException)
                    {
                        // In Move mode an IOException during the delete propagates. In
                        // MoveIfErrorCopy mode it is swallowed and the source stays, so the result
                        // is a copy. Exceptions other than IOException propagate in both modes.
                        if (fileMode == CopyFileMode.Move)
                        {
                            throw;
                        }
                    }
                }
            }
        }
    }
}
