namespace Melmedex.Addins.Infrastructure.Solving.Sandboxing.TaskFiles
{
    #region Using Directives

    using Melmedex.Addins.Infrastructure.Interfaces;
    using Melmedex.Addins.Infrastructure.Solving.Data;
    using Melmedex.Addins.Infrastructure.Solving.Interfaces;
    using Melmedex.Addins.Infrastructure.Solving.Rsm;
    using Melmedex.Addins.Infrastructure.Utilities;
    using Melmedex.JobManager;
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;

    #endregion Using Directives

    /// <summary>
    /// Represents a file (by name) that takes part in a SolverTaskSandbox's input or output.
    /// </summary>
    public class TaskFileInfo
    {
        #region Private Fields

        /// <summary>
        /// Buffer size in bytes used by CopyViaStreams for each read and write, so a file is moved
        /// through memory 32 KB at a time rather than loaded whole.
        /// </summary>
        private const int StreamCopyBufferSize = 32768;
        /// <summary>
        /// Windows limits for a folder path and a file path; WillDestinationPathLengthBeTooLong
        /// measures against these with a safety margin instead of the exact limit.
        /// </summary>
        private const int MaxWindowsFolderPathLength = 248;
        private const int MaxWindowsFilePathLength = 259;

        private readonly string name;
        private readonly InquireFileInfo inquireFileInfo;
        private readonly FileType fileType;
        private readonly IOwnWorkingDirectory workingDirectoryOwner;
        private readonly string rootDirectory;

        #endregion Private Fields

        #region Constructors

        internal TaskFileInfo(IOwnWorkingDirectory workingDirectory, string fileName)
            : this(workingDirectory, fileName, FileType.Input)
        {
        }

        internal TaskFileInfo(IOwnWorkingDirectory workingDirectory, string fileName, FileType fileType)
            : this(workingDirectory, fileName, fileType, null)
        {
        }

        internal TaskFileInfo(IOwnWorkingDirectory workingDirectory, string fileName, FileType fileType, InquireFileInfo inquireFileInfo)
            : this(workingDirectory, workingDirectory.WorkingDirectory, fileName, fileType, inquireFileInfo)
        {
        }

        /// <summary>
        /// The clone keeps the name, type and inquire info but takes its root from the new owner's
        /// working directory, not from the original's root.
        /// </summary>
        internal TaskFileInfo(IOwnWorkingDirectory newWorkingDirectory, TaskFileInfo taskToClone)
            : this(newWorkingDirectory, taskToClone.name, taskToClone.fileType, taskToClone.inquireFileInfo)
        {
        }

        /// <summary>
        /// A storage object with no special tag gives a plain file; only a non-empty tag produces
        /// an InquireFileInfo carrying the polling interval.
        /// </summary>
        internal TaskFileInfo(IOwnWorkingDirectory workingDirectory, TaskFileStorage taskStorage)
            : this(
                workingDirectory,
                taskStorage.FileName,
                taskStorage.FileType,
                string.IsNullOrEmpty(taskStorage.SpecialTag)
                    ? null
                    : new InquireFileInfo(taskStorage.SpecialTag, taskStorage.PollingInterval))
        {
        }

        /// <summary>
        /// Every other constructor ends here. A file name lying under rootDirectory is stored
        /// relative to it, so a name passed as a full path and one passed as a relative path end up
        /// as the same FileName.
        /// </summary>
        protected TaskFileInfo(IOwnWorkingDirectory workingDirectory, string rootDirectory, string fileName, FileType fileType, InquireFileInfo inquireFileInfo)
        {
            if (workingDirectory == null)
            {
                throw new ArgumentNullException("workingDirectory");
            }

            if (rootDirectory == null)
            {
                throw new ArgumentNullException("rootDirectory");
            }

            // An empty name is rejected along with null because FileName is later combined with
            // directories and searched with; an empty name would resolve to the directory itself.
            if (string.IsNullOrEmpty(fileName))
            {
                throw new ArgumentNullException("fileName");
            }

            var taskFileName = fileName;
            if (PathUtilities.PathIsRelativeToDirectory(fileName, rootDirectory))
            {
                taskFileName = RsmUtilities.GetFilePathRelativeToDirectory(fileName, rootDirectory);
            }

            name = taskFileName;
            this.fileType = fileType;
            this.inquireFileInfo = inquireFileInfo;
            workingDirectoryOwner = workingDirectory;
            this.rootDirectory = rootDirectory;
        }

        #endregion Constructors

        #region Public Properties

        /// <summary>
        /// Returns true if the task file is external. Will always be false for this class.
        /// </summary>
        public virtual bool IsExternal
        {
            get
            {
                return false;
            }
        }

        #endregion Public Properties

        #region Internal Properties

        internal const string WildFlag = "*";

        internal string FileName
        {
            get { return name; }
        }

        internal string WorkingDirectory
        {
            get { return workingDirectoryOwner.WorkingDirectory; }
        }

        internal virtual string RootDirectory
        {
            get { return rootDirectory; }
        }

        internal InquireFileInfo InquireFileInfo
        {
            get { return inquireFileInfo; }
        }

        internal FileType FileType
        {
            get { return fileType; }
        }

        internal virtual bool IsDirectory
        {
            get { return false; }
        }

        internal virtual bool IsExclusion
        {
            get { return false; }
        }

        internal bool IsWildCard
        {
            get
            {
                // Any "*" anywhere in the name, including in a subdirectory part, makes this a
                // wildcard entry.
                return FileName.Contains(WildFlag);
            }
        }

        internal string DestinationFileName
        {
            get
            {
                // Subclasses that turn on UseAlternateDestinationName write the file under a
                // different name in the destination; this class always keeps FileName.
                return UseAlternateDestinationName ? AlternateDestinationName : FileName;
            }
        }

        internal string FullSourcePath
        {
            get
            {
                return Path.Combine(RootDirectory, FileName);
            }
        }

        internal bool PathIsInSubdirectory
        {
            // Both separators are checked because names may arrive with "/" from RSM as well as
            // "\" from Windows.
            get { return FileName.Contains(Path.DirectorySeparatorChar) || FileName.Contains(Path.AltDirectorySeparatorChar); }
        }

        protected internal virtual string AlternateDestinationName
        {
            get { throw new NotSupportedException("TaskFileInfo does not support an alternate destination name"); }
        }

        protected virtual bool UseAlternateDestinationName
        {
            get { return false; }
        }

        protected IOwnWorkingDirectory Owner
        {
            get { return workingDirectoryOwner; }
        }

        #endregion Internal Properties

        #region Public Methods

        public bool ExistsInWorkingDirectory()
        {
            return ExistsInDirectory(workingDirectoryOwner);
        }

        #endregion Public Methods

        #region Internal Methods

        internal static bool IsTaskFileInfoExternal(TaskFileInfo taskFileInfo)
        {
            if (taskFileInfo == null)
            {
                throw new ArgumentNullException("taskFileInfo");
            }

            return taskFileInfo.IsExternal;
        }

        internal static bool IsTaskFileInfoInternal(TaskFileInfo taskFileInfo)
        {
            return !IsTaskFileInfoExternal(taskFileInfo);
        }

        internal static bool IsTaskFileInfoADirectory(TaskFileInfo taskFileInfo)
        {
            if (taskFileInfo == null)
            {
                throw new ArgumentNullException("taskFileInfo");
            }

            return taskFileInfo.IsDirectory;
        }

        internal static bool IsTaskFileInfoAFile(TaskFileInfo taskFileInfo)
        {
            return !IsTaskFileInfoADirectory(taskFileInfo);
        }

        internal static bool IsTaskFileInfoAFileOrAnExternalDirectory(TaskFileInfo taskFileInfo)
        {
            return IsTaskFileInfoAFile(taskFileInfo) || IsTaskFileInfoExternal(taskFileInfo);
        }

        internal static bool IsTaskFileInfoAnExclusion(TaskFileInfo taskFileInfo)
        {
            if (taskFileInfo == null)
            {
                throw new ArgumentNullException("taskFileInfo");
            }

            return taskFileInfo.IsExclusion;
        }

        internal static bool IsTaskFileInfoAnInclusion(TaskFileInfo taskFileInfo)
        {
            return !IsTaskFileInfoAnExclusion(taskFileInfo);
        }

        internal static bool IsAnAllFilesTask(TaskFileInfo taskFileInfo)
        {
            if (taskFileInfo == null)
            {
                throw new ArgumentNullException("taskFileInfo");
            }

            // Only the bare "*" counts as all files; patterns such as "*.txt" or "sub\*" do not.
            return taskFileInfo.FileName == WildFlag;
        }

        internal static bool IsNotAnAllFilesTask(TaskFileInfo taskFileInfo)
        {
            return !IsAnAllFilesTask(taskFileInfo);
        }

        internal static void CopyFileFromSourceToDestination(FileInfo sourceFile, string destinationFileName, DirectoryInfo sourceDirectory, DirectoryInfo destinationDirectory, bool overwrite, bool skipIfDoesNotExist, bool removeReadOnlyFromDestination)
        {
            CopyFileFromSourceToDestination(
                sourceFile,
                destinationFileName,
                sourceDirectory,
                destinationDirectory,
                CopyFileMode.Copy,
                null,
                overwrite,
                skipIfDoesNotExist,
                removeReadOnlyFromDestination);
        }

        internal IEnumerable<DirectoryInfo> GetDirectories()
        {
            return GetDirectories(rootDirectory);
        }

        internal IEnumerable<FileInfo> GetFiles()
        {
            return GetFiles(rootDirectory);
        }

        internal IEnumerable<FileInfo> GetFilesWithoutRescursiveSearchForFileNamesWithoutWildcards()
        {
            return DoGetFiles(rootDirectory, false);
        }

        internal bool HaveSameName(TaskFileInfo otherTaskFileInfo)
        {
            if (otherTaskFileInfo == null)
            {
                return false;
            }

            return FileName == otherTaskFileInfo.FileName;
        }

        internal bool HaveSameRootDirectory(TaskFileInfo otherTaskFileInfo)
        {
            if (otherTaskFileInfo == null)
            {
                return false;
            }

            return RootDirectory == otherTaskFileInfo.RootDirectory;
        }

        internal bool HaveSameWorkingDirectory(TaskFileInfo otherTaskFileInfo)
        {
            if (otherTaskFileInfo == null)
            {
                return false;
            }

            return WorkingDirectory == otherTaskFileInfo.WorkingDirectory;
        }

        internal bool HaveSameNameRootAndWorking(TaskFileInfo otherTaskFileInfo)
        {
            if (otherTaskFileInfo == null)
            {
                return false;
            }

            return HaveSameName(otherTaskFileInfo) && HaveSameRootDirectory(otherTaskFileInfo) &&
                   HaveSameWorkingDirectory(otherTaskFileInfo);
        }

        internal TaskFileInfo CloneTaskFile(string fileName)
        {
            return CloneTaskFile(workingDirectoryOwner, fileName);
        }

        internal TaskFileInfo CloneTaskFile(IOwnWorkingDirectory newWorkingDirectory)
        {
            return CloneTaskFile(newWorkingDirectory, FileName);
        }

        internal bool WillDestinationPathLengthBeTooLong(IOwnWorkingDirectory destinationDirectory)
        {
            // Limit only exists on Windows
            if (Environment.OSVersion.Platform == PlatformID.Unix)
            {
                return false;
            }

            string path;

            // the copy method will check the lengths of the substring that are presented to it,
            // this means the total length of the destination file is the working directory length
            // plus the relative file (file can have directories in it), or the alternate destination name
            // which may or not be in a relative subdirectory.
            if (UseAlternateDestinationName)
            {
                path = Path.Combine(destinationDirectory.WorkingDirectory, AlternateDestinationName);
            }
            else
            {
                path = Path.Combine(destinationDirectory.WorkingDirectory, FileName);
            }

            var directoryName = Path.GetDirectoryName(path);

            // if there are directories invovled the destination directory must be truncated to MaxWindowsFolderPathLength
            if (!string.IsNullOrEmpty(directoryName) && MaxWindowsFolderPathLength - directoryName.Length < 24)
            {
                return true;
            }

            // otherwise the destination file must be truncated to MaxWindowsFilePathLength
            if (MaxWindowsFilePathLength - path.Length < 36)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// This is a plain ordinal prefix test after normalising separators, so "sub" also matches
        /// a file under "subdir"; callers wanting a whole folder need a trailing separator in
        /// relativeDirectory.
        /// </summary>
        internal bool IsInRelativeDirectory(string relativeDirectory)
        {
            // need to change the / to \ to support RSM where all file references are using the UNIX style file seperator
            var deSlashedFileName = FileName.Replace(Path.AltDirectorySeparatorChar, Path.DirectorySeparatorChar);
            relativeDirectory = relativeDirectory.Replace(Path.AltDirectorySeparatorChar, Path.DirectorySeparatorChar);

            return deSlashedFileName.StartsWith(relativeDirectory, StringComparison.Ordinal);
        }

        /// <summary>
        /// Makes a new copy of the task file info on the destination working directory.
        /// </summary>
        /// <param name="destinationDirectory">The directory to copy this task file info to.</param>
        /// <returns>A TaskFileInfo object that points to the location where the file is copied (will be re-rooted)</returns>
        internal TaskFileInfo CopyForInquire(IOwnWorkingDirectory destinationDirectory)
        {
            // if the inquireFileInfo exists and if the unknow file should not be copies from this location to the destiation location, 
            if (InquireFileInfo != null 
                && !InquireFileInfo.AllowCopyFromSandboxToProject(this, WorkingDirectory, destinationDirectory.WorkingDirectory))
            {
                return NewReRootedTaskFile(destinationDirectory);
            }

            // do the copy
            return DoCopyForInquire(destinationDirectory);           
        }

        internal virtual IEnumerable<TaskFileInfo> ExpandWildCards()
        {
            // Each matched file becomes its own entry, with its name made relative to
            // RootDirectory and the same type and inquire info as this entry.
            foreach (var expanded in GetFiles())
            {
                var expandedAsString = RsmUtilities.GetFilePathRelativeToDirectory(expanded.FullName, RootDirectory);
                yield return NewTaskFileInfo(workingDirectoryOwner, expandedAsString);
            }
        }

        /// <summary>
        /// Yields exactly one entry for the whole pattern, unlike ConvertToIndividualJobFileInfo,
        /// which yields one entry per file found on disk.
        /// </summary>
        internal virtual IEnumerable<JobFileInfo> ConvertToJobFileInfo()
        {
            // if there is a special tag (e.g. unknown) the file info should contain the tag so that RSM knows that
            // the files area special and aren't a list of files, but one file that must be inquired from Solver (during the job).
            if (inquireFileInfo != null)
            {
                yield return new JobFileInfo(name, fileType, inquireFileInfo.SpecialTag);
            }
            else
            {
                yield return new JobFileInfo(name, fileType);
            }
        }

        internal virtual IEnumerable<JobFileInfo> ConvertToIndividualJobFileInfo()
        {
            // Files are found with a recursive search; if none exist on disk, nothing is yielded
            // even when inquire info is set.
            foreach (var resolvedPath in GetFiles())
            {
                var relativeName = RsmUtilities.GetFilePathRelativeToDirectory(resolvedPath.FullName, rootDirectory);

                if (inquireFileInfo != null)
                {
                    // if there is a special tag (e.g. unknown) the file info should contain the tag so that RSM knows that
                    // the file area special and aren't a list of files, but one file that must be inquired from Solver (during the job).
                    yield return new JobFileInfo(relativeName, fileType, inquireFileInfo.SpecialTag);
                }
                else
                {
                    // no tag... it is composed of actual file(s)
                    yield return new JobFileInfo(relativeName, fileType);
                }
            }
        }

        internal virtual TaskFileInfo NewReRootedTaskFile(IOwnWorkingDirectory workingDirectory)
        {
            // The new entry uses DestinationFileName, so after a copy under an alternate name it
            // refers to the file by the name it was given in the destination.
            return new TaskFileInfo(workingDirectory, DestinationFileName, fileType, inquireFileInfo);
        }

        internal virtual TaskFileInfo NewTaskFileInfo(IOwnWorkingDirectory workingDirectory, string fileName)
        {
            return new TaskFileInfo(workingDirectory, fileName, fileType, inquireFileInfo);
        }

        internal virtual TaskFileInfo NewTaskDirectoryInfo(IOwnWorkingDirectory workingDirectory, string fileName)
        {
            return new TaskDirectoryInfo(workingDirectory, fileName, inquireFileInfo);
        }

        internal virtual TaskFileInfo CloneTaskFile(IOwnWorkingDirectory newWorkingDirectory, string fileName)
        {
            return new TaskFileInfo(newWorkingDirectory, fileName, fileType, inquireFileInfo);
        }

        internal virtual TaskFileInfo CloneTaskFileWithAlternateDestinationName(string alternateDestinationName)
        {
            throw new NotSupportedException("A non-external TaskFileInfo can not be cloned with an alternate destination file name");
        }

        internal virtual TaskFileStorage CreateStorageObject(IOwnWorkingDirectory owner)
        {
            return new TaskFileStorage(owner, this);
        }

        internal virtual bool ExistsInDirectory(IOwnWorkingDirectory destinationDirectory)
        {
            // Only a single concrete name can be tested; a wildcard entry throws here instead of
            // returning false.
            if (IsWildCard)
            {
                throw new NotImplementedException("ExistsInDirectory has not been implemented for when IsWildCard == true");
            }

            return File.Exists(Path.Combine(destinationDirectory.WorkingDirectory, DestinationFileName));
        }

        internal TaskFileInfo CopyTo(IOwnWorkingDirectory destinationDirectory)
        {
            return CopyTo(destinationDirectory, false);
        }

        // makes a new copy of the task file info on the destination working directory
        // returns a TaskFileInfo that points to the location where the file is copied (will be re-rooted)
        internal virtual TaskFileInfo CopyTo(IOwnWorkingDirectory destinationDirectory, bool removeReadOnlyFromDestination)
        {
            PerformOperation(destinationDirectory, CopyFileMode.Copy, removeReadOnlyFromDestination);

            return NewReRootedTaskFile(destinationDirectory);
        }

        // moves the task file info to the destination working directory
        // returns a TaskFileInfo that points to the location where the file is moved (will be re-rooted)
        internal virtual TaskFileInfo MoveTo(IOwnWorkingDirectory destinationDirectory)
        {
            PerformOperation(destinationDirectory, CopyFileMode.Move);

            return NewReRootedTaskFile(destinationDirectory);
        }

        // moves the task file info to the destination working directory, copying it if the move fails
        // returns a TaskFileInfo that points to the location where the file is placed (will be re-rooted)
        internal virtual TaskFileInfo MoveIfErrorCopyTo(IOwnWorkingDirectory destinationDirectory)
        {
            PerformOperation(destinationDirectory, CopyFileMode.MoveIfErrorCopy);

            return NewReRootedTaskFile(destinationDirectory);
        }

        internal virtual TaskFileInfo CopyViaStreamsTo(IOwnWorkingDirectory destinationDirectory)
        {
            PerformOperation(destinationDirectory, CopyFileMode.CopyViaStreams);

            return NewReRootedTaskFile(destinationDirectory);
        }

        #endregion Internal Methods

        #region Protected Enums

        protected enum CopyFileMode
        {
            Copy,
            Move,
            MoveIfErrorCopy,
            CopyViaStreams,
            CustomCopier
        }

        #endregion Protected Enums

        #region Protected Methods

        /// <summary>
        /// Applies only on Unix and only when the search text holds a directory separator;
        /// DoGetFiles then splits the folder part off the pattern.
        /// </summary>
        protected static bool ShouldUseMonoGetFilesAndGetDirectoriesSearchTextWorkaround(string searchText)
        {
            // http://bugzilla.ximian.com/show_bug.cgi?id=77853
            return Environment.OSVersion.Platform == PlatformID.Unix && searchText.Contains(Path.DirectorySeparatorChar);
        }

        /// <summary>
        /// Splits destinationName into a folder part and a file name, creates the matching folder
        /// tree under the destination, and returns the full destination file path. A name ending in
        /// a separator has no file name and throws.
        /// </summary>
        protected static string CreateDirectoryTreeWithAlternateDestinationNameHandling(DirectoryInfo sourceParentDirectory, string destinationName, DirectoryInfo sourceRootDirectory, DirectoryInfo destinationRootDirectory)
        {
            // given a destination name, which MAY be just a file, one with a relative source sub-directory, or an absolute path
            // this method will break that string into the pieces:
            //  1) the path, which will be used to create directories
            //  2) the file name, which is what the method will return
            var directory = Path.GetDirectoryName(destinationName);
            var fileName = Path.GetFileName(destinationName);
            
            if (string.IsNullOrEmpty(fileName))
            {
                throw new ArgumentException("destinationFileName did not contain a value file name : " + destinationName);
            }

            // usually the 'sourceParentDirectory' for this will be the single directory that contains the file being copied, but that's no necessarily true
            var directoryCreationBaseDirectory = sourceParentDirectory;

            // if directories are being created, make sure they are based out of the 'sourceParentDirectory' and they are actually in the 'destinationName'
            if (!string.IsNullOrEmpty(directory))
            {
                // The folder part is resolved against the source file's own folder, so the tree
                // that is rebuilt mirrors where that folder would sit under the source root.
                directoryCreationBaseDirectory = new DirectoryInfo(Path.Combine(sourceParentDirectory.FullName, directory));
            }

            // create the directory for this file, and remap that directory tree from source to destination
            var remappedDestinationDirectory = SolverTaskSandbox.CreateDirectoryTree(
                sourceRootDirectory,
                directoryCreationBaseDirectory,
                destinationRootDirectory);

            // return the file name, and the fully qualified directory path
            return Path.Combine(remappedDestinationDirectory.FullName, fileName);
        }

        protected virtual IEnumerable<FileInfo> GetFiles(string workingDirectory)
        {
            return DoGetFiles(workingDirectory, true);
        }

        protected virtual IEnumerable<DirectoryInfo> GetDirectories(string workingDirectory)
        {
            // A plain file entry has no directories of its own; subclasses that represent
            // directories override this.
            return new List<DirectoryInfo>();
        }

        protected virtual void PerformOperation(IOwnWorkingDirectory destinationDirectory, CopyFileMode fileMode)
        {
            PerformOperation(destinationDirectory, fileMode, false);
        }

        protected virtual void PerformOperation(IOwnWorkingDirectory destinationDirectory, CopyFileMode fileMode, bool removeReadOnlyFromDestination)
        {
            PerformOperation(destinationDirectory, fileMode, null, removeReadOnlyFromDestination);
        }

        protected void PerformOperation(IOwnWorkingDirectory destinationDirectory, CopyFileMode fileMode, ICustomTaskFileInfoCopier customCopier)
        {
            PerformOperation(destinationDirectory, fileMode, customCopier, false);
        }

        protected virtual void PerformOperation(IOwnWorkingDirectory destinationDirectory, CopyFileMode fileMode, ICustomTaskFileInfoCopier customCopier, bool removeReadOnlyFromDestination)
        {
            PerformOperationGeneric(
                destinationDirectory,
                fileMode,
                customCopier,
                GetFilesWithoutRescursiveSearchForFileNamesWithoutWildcards,
                GetFileNameFromFileInfo,
                CopyFileFromSourceToDestination,
                removeReadOnlyFromDestination);
        }

        protected delegate IEnumerable<T> GetItemsToOperateOn<T>();

        protected delegate string GetItemName<T>(T item);

        protected delegate void DoOperation<T>(
            T sourceItem,
            string destinationFileName,
            DirectoryInfo sourceDirectory,
            DirectoryInfo destinationDirectory,
            CopyFileMode copyMode,
            ICustomTaskFileInfoCopier customCopier,
            bool overwrite,
            bool skipIfDoesNotExist,
            bool removeReadOnlyFromDestination);

        /// <summary>
        /// Shared driver for copy and move. The item source, naming and per-item operation come in
        /// as delegates so subclasses can run the same loop over other item types. Each item is
        /// always processed with overwrite on and missing sources skipped.
        /// </summary>
        protected void PerformOperationGeneric<T>(
            IOwnWorkingDirectory destinationDirectory,
            CopyFileMode fileMode,
            ICustomTaskFileInfoCopier customCopier,
            GetItemsToOperateOn<T> getItemsFunction,
            GetItemName<T> getItemNameFunction,
            DoOperation<T> doOperationFunction,
            bool removeReadOnlyFromDestination)
        {
            // wild cards not support for alternate destination names because you can't real say anything useful about multiple files
            // all being changed to one (except for subdirectories)

            var sourceDirectory = new DirectoryInfo(RootDirectory);

            var destinationDirectoryInfo = new DirectoryInfo(destinationDirectory.WorkingDirectory);
            
            // An alternate name would send every file matched by the wildcard to the same
            // destination path, so the two are refused together.
            if (UseAlternateDestinationName && IsWildCard)
            {
                throw new InvalidOperationException(
                    "The TaskFileInfo named, " + FileName + " , has an alternate destination name, but alternate names " +
                    "are not support when the TaskFileInfo is a wild");
            }

            // this loop will perform the coping. sometimes the object (e.g. FileInfo) will be a wild card resolved set (e.g. DoGetFiles(workingDirectory)) other times
            // it will be the same actual file (e.g. when task file is an external file, or has no wild cards)
            foreach (var wildResolved in getItemsFunction())
            {
                // Could be FileInfo or DirectoryInfo
                var fileName = getItemNameFunction(wildResolved);

                if (UseAlternateDestinationName)
                {
                    // setting the the name that it will be saved as on the destination here (so not have to keep checking fload
                    // for null or empty
                    fileName = AlternateDestinationName;
                }

                doOperationFunction(
                    wildResolved,
                    fileName,
                    sourceDirectory,
                    destinationDirectoryInfo,
                    fileMode,
                    customCopier,
                    true,
                    true,
                    removeReadOnlyFromDestination);
            }
        }

        #endregion Protected Methods

        #region Private Methods

        /// <summary>
        /// With the recursive flag off, a name without wildcards yields a single FileInfo built
        /// from the path without checking that it exists; the copy step later skips it if it is
        /// missing. Directories and a missing workingDirectory yield nothing.
        /// </summary>
        protected IEnumerable<FileInfo> DoGetFiles(string workingDirectory, bool useRecursiveSearchForFilesWithoutWildcards)
        {
            // there are use cases where the sandbox does not believe the task file is a directory, 
            // but actually it's agregating more than one concrete file (e.g. *.wbpj*). Need to walk down the chain
            // of classes to ensure that the behavior is the same OR do not allow that with UI work
            if (Directory.Exists(workingDirectory) && (IsWildCard || useRecursiveSearchForFilesWithoutWildcards) && !IsDirectory)
            {
                var searchText = FileName;

                // bug in Mono:
                // http://bugzilla.ximian.com/show_bug.cgi?id=77853
                // Directory.GetFiles/getDirectories() fails to find the files
                // if the searchText contains a "/" in it
                // Here is a workaround for it.
                if (ShouldUseMonoGetFilesAndGetDirectoriesSearchTextWorkaround(FileName))
                {
                    var folderPart = Path.GetDirectoryName(FileName);
                    workingDirectory = Path.Combine(workingDirectory, folderPart);
                    searchText = Path.GetFileName(FileName);
                }

                // Calling Directory.GetFile with a wildcard raises an exception if the parent directory doesn't exist 
                // This can happen at the start of inquire when the input directory in the sandbox hasn't been created yet.
                // If this happens we should just ignore the exception and it will resolved during execution.
                if (Directory.Exists(Directory.GetParent(FullSourcePath).FullName))
                {
                    foreach (var filePath in
                        Directory.GetFiles(workingDirectory, searchText, SearchOption.AllDirectories))
                    {
                        yield return new FileInfo(filePath);
                    }
                }
            }
            else if (Directory.Exists(workingDirectory) && !IsDirectory)
            {
                yield return new FileInfo(Path.Combine(workingDirectory, FileName));
            }
        }

        protected virtual TaskFileInfo DoCopyForInquire(IOwnWorkingDirectory destinationDirectory)
        {
            // because RSM files are UNIX based, the separators MUST be standardized to a backward slash for the input and output to be recognized
            // properly on the client side where it unencrypts the file links (i.e. e:/foo must be e:\foo)
            return CopyViaStreamsTo(destinationDirectory);
        }

        private static string GetFileNameFromFileInfo(FileInfo item)
        {
            if (item == null)
            {
                throw new ArgumentNullException("item");
            }

            return item.Name;
        }

        private static void CopyFileFromSourceToDestination(
            FileInfo sourceFile,
            string destinationFileName,
            DirectoryInfo sourceDirectory,
            DirectoryInfo destinationDirectory,
            CopyFileMode copyMode,
            ICustomTaskFileInfoCopier customCopier,
            bool overwrite,
            bool skipIfDoesNotExist,
            bool removeReadOnlyFromDestination)
        {
            // Runs before the destination folders are created, so a missing source leaves no empty
            // folders behind.
            if (skipIfDoesNotExist && !sourceFile.Exists)
            {
                return;
            }

            if (string.IsNullOrEmpty(destinationFileName))
            {
                throw new ArgumentNullException("destinationFileName");
            }

            // given the parent directory of the file that is being copied and the fully qualitifed path as a string
            // indicating a new file name and the structure of the remapped directory, create the appropriate directories
            // for that new destination
            var fullPathToDestinationFile = CreateDirectoryTreeWithAlternateDestinationNameHandling(
                sourceFile.Directory,
                destinationFileName,
                sourceDirectory,
                destinationDirectory);

            // if the source and destination are the same, there is no point in doing the copy... skip this one...
            if (SkipOperationBecauseSourceAndDestinationAreSame(sourceFile, fullPathToDestinationFile))
            {
                return;
            }

            switch (copyMode)
            {
                case CopyFileMode.Copy:
                    sourceFile.CopyTo(fullPathToDestinationFile, overwrite);
                    break;

                case CopyFileMode.Move:

                    // if the destination file already exists, the caller is trying to overwrite it, 
                    // delete it first
                    try
                    {
                        // File.Move will not replace an existing file, so the target is deleted
                        // first when overwrite is set; IO failures are rewrapped with the file
                        // name.
                        if (overwrite && File.Exists(fullPathToDestinationFile))
                        {
                            File.Delete(fullPathToDestinationFile);
                        }

                        sourceFile.MoveTo(fullPathToDestinationFile);
                    }
                    catch (IOException exception)
                    {
                        throw new InvalidOperationException("Could not move file : " + sourceFile.Name, exception);
                    }
                    
                    break;

                case CopyFileMode.MoveIfErrorCopy:
                    // The delete happens before the move is tried, so if the fallback copy fails
                    // as well the old destination file is already gone.
                    if (overwrite && File.Exists(fullPathToDestinationFile))
                    {
                        File.Delete(fullPathToDestinationFile);
                    }

                    try
                    {
                        sourceFile.MoveTo(fullPathToDestinationFile);
                    }
                    catch (IOException)
                    {
                        // A move can fail where a copy succeeds, for example when the source is
                        // still held open. In that case the source is left in place.
                        sourceFile.CopyTo(fullPathToDestinationFile, overwrite);
                    }

                    break;

                case CopyFileMode.CopyViaStreams:
                    CopyViaStreams(sourceFile.FullName, fullPathToDestinationFile, overwrite, StreamCopyBufferSize);
                    break;

                case CopyFileMode.CustomCopier:
                    if (customCopier == null)
                    {
                        throw new ArgumentException("The CopyFileMode was CustomCopier, but no customCopier object was provided");
                    }

                    customCopier.CopyTo(sourceFile.FullName, fullPathToDestinationFile, overwrite, removeReadOnlyFromDestination);
                    break;
            }

            // The custom copier is handed the flag itself, so the attribute is cleared here only
            // for the built-in modes.
            if (removeReadOnlyFromDestination && (copyMode != CopyFileMode.CustomCopier))
            {
                var destinationFileInfo = new FileInfo(fullPathToDestinationFile);
                if (destinationFileInfo.Exists && destinationFileInfo.IsReadOnly)
                {
                    destinationFileInfo.IsReadOnly = false;
                }
            }
        }

        // copies the file by read bits of the file from input stream and writing them to the corresponding
        // file stream as opposed calling system copy
        // This is a way to get around cases where one file system's basic copy method is not compatible with
        // another file system's basic copy method.  Sometimes this is because the basic copy must create interal
        // features and the other file sysem does not support these features.  So if the copy function does this,
        // the method is not usable.  
        // note: it may not be appropriage to use this method for large files for two reasons: 1) large files will take
        // much longer to move on this implementation as opposed to a basic copy because the source and destination file
        // must still be open to read and write to the file. 2) it's assumed that there are special cases with
        // large memory mapped files that this will not work with (e.g. code SharpDevelop does).
        private static void CopyViaStreams(string sourceFilePath, string destinationFilePath, bool overwrite, int bufferSize)
        {
            // Without overwrite, CreateNew makes an existing destination throw an IOException
            // rather than truncating it.
            var fileMode = overwrite ? FileMode.Create : FileMode.CreateNew;

            // copy is a noop if file doesn't exist
            if (!File.Exists(sourceFilePath))
            {
                return;
            }

            // FileShare.ReadWrite lets the source be read while another process still has it open
            // for writing.
            using (var sourceStream = File.Open(sourceFilePath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
            {
                var buffer = new byte[bufferSize];
                using (var destinationStream = File.Open(destinationFilePath, fileMode, FileAccess.Write, FileShare.ReadWrite))
                {
                    var numBytesRead = -1;
                    // Read returns 0 only at the end of the stream; a short read is written out
                    // with its true byte count.
                    while ((numBytesRead = sourceStream.Read(buffer, 0, buffer.Length)) > 0)
                    {
                        destinationStream.Write(buffer, 0, numBytesRead);
                    }
                }
            }
        }

        private static bool SkipOperationBecauseSourceAndDestinationAreSame(FileInfo source, string destinationPath)
        {
            if (File.Exists(destinationPath))
            {
                var destination = new FileInfo(destinationPath);

                // Check if the source file and destination file are identical in size and last modified 
                // time and avoid copying the source file if they are
                if (FileLastWriteTimeHelper.SameLastWriteTime(source.LastWriteTime, destination.LastWriteTime)
                    && source.Length == destination.Length)
                {
                    return true;
                }
            }

            return false;
        }

        #endregion Private Methods
    }
}
