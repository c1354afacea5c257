namespace Melmedex.Addins.Infrastructure.Solving.Data
{
    #region Using Directives

    using System;
    using System.Collections.Generic;
    using System.IO;
    using Melmedex.Addins.Infrastructure.DataObjectBaseClasses;
    using Melmedex.Addins.Infrastructure.Interfaces;
    using Melmedex.Addins.Infrastructure.Solving.Interfaces;
    using Melmedex.Addins.Infrastructure.Solving.Rsm;
    using Melmedex.Addins.Infrastructure.Solving.Sandboxing;
    using Melmedex.Addins.Infrastructure.Solving.Sandboxing.ConflictResolution;
    using Melmedex.Addins.Infrastructure.Solving.Sandboxing.TaskFiles;
    using Melmedex.Addins.Infrastructure.Solving.TaskDefinitions;
    using Melmedex.Core.Commands;
    using Melmedex.Core.DataModel;
    using Melmedex.Core.DataModel.DataObjects;
    using Melmedex.Core.DataSpecs;

    #endregion Using Directives

    /// <summary>
    /// The directory a solver task runs in when it does not run in its own working directory: the
    /// inputs are copied in before the solve, the outputs copied back after it (and while it runs,
    /// when inquired). The task file lists are kept as storage objects so that a reconnect after
    /// the project was reopened finds them.
    /// </summary>
    [DataEntity(EntityName, Exposure = ExposureLevel.AddinOnly, Usage = SpecUsage.LocalCode)]
    public class SolverTaskSandbox : DesignPointTaggedDataObject, IOwnWorkingDirectory, ICopyInProgressFilesToWorkingDirectory
    {
        #region Constants

        public const string EntityName = "SolverTaskSandbox";

        private const string SandboxDirectorySuffix = "_Sandbox";

        #endregion Constants

        #region Fields

        private IOwnWorkingDirectory owner;

        #endregion Fields

        #region Constructors

        private SolverTaskSandbox()
            : base(null, null)
        {
        }

        public SolverTaskSandbox(string name, DataObjectContainer container)
            : base(name, container)
        {
        }

        internal SolverTaskSandbox(SolverTask task)
            : base(EntityName, task.Container, DataObjectConstructorChooser.CreationConstructor)
        {
            owner = task;
            DataReferenceForSandboxedObject = task.GetDataReference();
            WorkingDirectory = task.WorkingDirectory;
            SandboxMode = SandboxMode.None;
            CurrentState = SandboxState.New;
        }

        #endregion Constructors

        #region Properties

        [Spec(Usage = SpecUsage.LocalCode)]
        public DataReference DataReferenceForSandboxedObject { get; set; }

        [Spec(Usage = SpecUsage.LocalCode)]
        public string WorkingDirectory { get; set; }

        [Spec(Usage = SpecUsage.LocalCode)]
        public List<DataReference> InputStorageCollection { get; set; } = new List<DataReference>();

        [Spec(Usage = SpecUsage.LocalCode)]
        public List<DataReference> OutputStorageCollection { get; set; } = new List<DataReference>();

        [Spec(Usage = SpecUsage.LocalCode)]
        public List<DataReference> OutputExclusionStorageCollection { get; set; } = new List<DataReference>();

        [Spec(Usage = SpecUsage.LocalCode)]
        public List<DataReference> SynchronizeStorageCollection { get; set; } = new List<DataReference>();

        [Spec(Usage = SpecUsage.LocalCode)]
        public SandboxMode SandboxMode { get; set; }

        [Spec(Usage = SpecUsage.LocalCode)]
        public SandboxState CurrentState { get; set; }

        /// <summary>
        /// The outputs as they lie in the sandbox.
        /// </summary>
        internal IEnumerable<TaskFileInfo> OutputTaskFiles
        {
            get { return GetTaskFileInfoFromStorageCollection(OutputStorageCollection, this); }
        }

        /// <summary>
        /// A sandbox can be reconnected to while its task files are kept and its directory exists.
        /// </summary>
        internal bool IsInValidReconnectState
        {
            get
            {
                return CurrentState != SandboxState.Cleaned
                    && (SandboxMode == SandboxMode.None || Directory.Exists(WorkingDirectory));
            }
        }

        /// <summary>
        /// The object whose working directory this sandbox stands in for.
        /// </summary>
        private IOwnWorkingDirectory Owner
        {
            get
            {
                if (owner == null && DataReferenceForSandboxedObject != null)
                {
                    owner = CurrentContext.AsQueryContext.Project.TryBind<IOwnWorkingDirectory>(DataReferenceForSandboxedObject);
                }

                return owner;
            }
        }

        #endregion Properties

        #region Methods

        /// <summary>
        /// Makes a directory below the destination root that lies where the source directory lies
        /// below the source root, and returns it. A source outside the source root maps to the
        /// destination root.
        /// </summary>
        internal static DirectoryInfo CreateDirectoryTree(DirectoryInfo sourceRootDirectory, DirectoryInfo sourceDirectory, DirectoryInfo destinationRootDirectory)
        {
            string relative = string.Empty;
            if (Melmedex.Addins.Infrastructure.Utilities.PathUtilities.IsDirectoryRooted(sourceDirectory.FullName, sourceRootDirectory.FullName))
            {
                relative = Melmedex.Addins.Infrastructure.Utilities.PathUtilities.NormalizeWorkingDirectoryForCompare(sourceDirectory.FullName)
                    .Substring(Melmedex.Addins.Infrastructure.Utilities.PathUtilities.NormalizeWorkingDirectoryForCompare(sourceRootDirectory.FullName).Length);
            }

            var destination = new DirectoryInfo(Path.Combine(destinationRootDirectory.FullName, relative));
            if (!destination.Exists)
            {
                destination.Create();
            }

            return destination;
        }

        /// <summary>
        /// Sets the sandbox up for the task definition: without sandboxing the task runs in its own
        /// directory; otherwise a new directory is made and the inputs are copied into it (external
        /// ones too when the mode is All, each under a name not yet taken there).
        /// </summary>
        internal SandboxCreationData CreateSandbox(TaskDefinitionBase taskDefinition, SandboxMode sandboxMode, ITaskFileInfoConflictResolver conflictResolver)
        {
            SandboxMode = sandboxMode;
            if (taskDefinition == null)
            {
                CurrentState = SandboxState.Created;
                return new SandboxCreationData(null, null);
            }

            taskDefinition.ProcessForSandbox();
            if (sandboxMode == SandboxMode.None)
            {
                WorkingDirectory = Owner.WorkingDirectory;
                StoreTaskFiles(taskDefinition.GetSandboxInputTaskFiles(), taskDefinition);
                CurrentState = SandboxState.Created;
                return new SandboxCreationData(taskDefinition, null);
            }

            WorkingDirectory = CreateSandboxDirectory(taskDefinition.UseTempDirSandbox);
            var sandboxInputs = new List<TaskFileInfo>();
            var takenNames = new List<string>();
            Dictionary<string, string> externalFileMap = null;
            foreach (TaskFileInfo input in taskDefinition.GetSandboxInputTaskFiles())
            {
                if (!input.IsExternal)
                {
                    sandboxInputs.Add(input.CopyTo(this, true));
                    takenNames.Add(input.DestinationFileName);
                    continue;
                }

                if (sandboxMode == SandboxMode.SkipExternal)
                {
                    sandboxInputs.Add(input);
                    continue;
                }

                TaskFileInfo external = input;
                if (takenNames.Contains(external.DestinationFileName))
                {
                    external = conflictResolver == null ? null : conflictResolver.ResolveConflict(new ConflictResolutionContext(this, takenNames), input);
                    if (external == null || takenNames.Contains(external.DestinationFileName))
                    {
                        throw new InvalidOperationException("The external file " + input.FullSourcePath + " would overwrite " + input.DestinationFileName + " in the sandbox");
                    }
                }

                TaskFileInfo copied = external.CopyTo(this, true);
                takenNames.Add(copied.FileName);
                if (externalFileMap == null)
                {
                    externalFileMap = new Dictionary<string, string>();
                }

                externalFileMap[external.FullSourcePath] = copied.FileName;
                sandboxInputs.Add(copied);
            }

            StoreTaskFiles(sandboxInputs, taskDefinition);
            CurrentState = SandboxState.Created;
            return new SandboxCreationData(new SandboxTaskDefinition(this, taskDefinition, sandboxInputs), externalFileMap);
        }

        /// <summary>
        /// Copies the outputs (less the exclusions) back to the owner; after an abort only the
        /// cancel files.
        /// </summary>
        internal void ReconnectSandbox(SandboxReconnectOutputFilter outputFilter)
        {
            if (SandboxMode != SandboxMode.None && Directory.Exists(WorkingDirectory))
            {
                IEnumerable<TaskFileInfo> outputs = RsmUtilities.RemoveExclusions(
                    RsmUtilities.ExpandAndResolveDuplicates(OutputTaskFiles),
                    RsmUtilities.ExpandWildsInTaskFileList(GetTaskFileInfoFromStorageCollection(OutputExclusionStorageCollection, this)));
                foreach (TaskFileInfo output in outputs)
                {
                    if (outputFilter == SandboxReconnectOutputFilter.CancelFilesOnly && !(output is CancelTaskFileInfo))
                    {
                        continue;
                    }

                    if (output.InquireFileInfo == null || output.InquireFileInfo.AllowCopyFromSandboxToProject(output, WorkingDirectory, Owner.WorkingDirectory))
                    {
                        output.CopyTo(Owner, true);
                    }
                }
            }

            CurrentState = SandboxState.Reconnected;
        }

        /// <summary>
        /// Removes the sandbox directory and the stored task files once the task is over.
        /// </summary>
        internal void CleanupSandbox()
        {
            FinalBruteForceClean();
            DeleteTaskFileStorageObjects();
            CurrentState = SandboxState.Cleaned;
        }

        /// <summary>
        /// Deletes the sandbox directory, whatever it holds; the owner's own directory is never deleted.
        /// </summary>
        internal void FinalBruteForceClean()
        {
            if (SandboxMode == SandboxMode.None || string.IsNullOrEmpty(WorkingDirectory) || !Directory.Exists(WorkingDirectory))
            {
                return;
            }

            try
            {
                Directory.Delete(WorkingDirectory, true);
            }
            catch (IOException)
            {
                // A file still held open by an ending solver is left for the next clean.
            }
            catch (UnauthorizedAccessException)
            {
            }
        }

        internal void DeleteTaskFileStorageObjects()
        {
            foreach (var collection in new[] { InputStorageCollection, OutputStorageCollection, OutputExclusionStorageCollection, SynchronizeStorageCollection })
            {
                if (collection == null)
                {
                    continue;
                }

                foreach (DataReference reference in collection)
                {
                    DataObject storage = Container == null ? null : Container.GetDataObject(reference);
                    if (storage != null)
                    {
                        Container.DeleteDataObject(storage);
                    }
                }

                collection.Clear();
            }
        }

        /// <summary>
        /// The task files stored in the collection, rooted at the given working directory.
        /// </summary>
        internal IEnumerable<TaskFileInfo> GetTaskFileInfoFromStorageCollection(object storageCollection, IOwnWorkingDirectory workingDirectory)
        {
            var references = storageCollection as IEnumerable<DataReference>;
            if (references == null || Container == null)
            {
                yield break;
            }

            foreach (DataReference reference in new List<DataReference>(references))
            {
                var storage = Container.GetDataObject(reference) as TaskFileStorage;
                if (storage != null)
                {
                    yield return storage.GenerateTaskFileInfo(workingDirectory);
                }
            }
        }

        /// <summary>
        /// Copies the files the inquirer fetched from the sandbox to the owner while the task runs.
        /// </summary>
        void ICopyInProgressFilesToWorkingDirectory.CopyInProgressFilesToWorkingDirectory(IEnumerable<TaskFileInfo> taskFileInfoObjectsForFilesToCopy, IFullContext context)
        {
            if (SandboxMode == SandboxMode.None)
            {
                return;
            }

            foreach (TaskFileInfo taskFileInfo in taskFileInfoObjectsForFilesToCopy)
            {
                taskFileInfo.CopyForInquire(Owner);
            }
        }

        private string CreateSandboxDirectory(bool useTempDirectory)
        {
            string parent = useTempDirectory
                ? Path.Combine(Path.GetTempPath(), EntityName)
                : Path.GetDirectoryName(Owner.WorkingDirectory.TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar));
            string baseName = Path.GetFileName(Owner.WorkingDirectory.TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar)) + SandboxDirectorySuffix;
            string directory = Path.Combine(parent, baseName);
            for (int n = 1; Directory.Exists(directory); n++)
            {
                directory = Path.Combine(parent, baseName + n);
            }

            Directory.CreateDirectory(directory);
            return directory;
        }

        /// <summary>
        /// Keeps the inputs as they lie in the sandbox, the outputs and exclusions re-rooted to it,
        /// and the files to synchronize as they lie at the owner.
        /// </summary>
        private void StoreTaskFiles(IEnumerable<TaskFileInfo> sandboxInputs, TaskDefinitionBase taskDefinition)
        {
            InputStorageCollection = Store(sandboxInputs);
            OutputStorageCollection = Store(ReRoot(taskDefinition.GetSandboxOutputTaskFiles()));
            OutputExclusionStorageCollection = Store(ReRoot(taskDefinition.GetSandboxOutputExclusionTaskFiles()));
            SynchronizeStorageCollection = Store(taskDefinition.GetSandboxSynchronizeTaskFiles());
        }

        private IEnumerable<TaskFileInfo> ReRoot(IEnumerable<TaskFileInfo> taskFileInfos)
        {
            foreach (TaskFileInfo taskFileInfo in taskFileInfos)
            {
                yield return taskFileInfo.IsExternal ? taskFileInfo : taskFileInfo.CloneTaskFile((IOwnWorkingDirectory)this);
            }
        }

        private List<DataReference> Store(IEnumerable<TaskFileInfo> taskFileInfos)
        {
            var references = new List<DataReference>();
            foreach (TaskFileStorage storage in TaskDefinitionBase.GenerateTaskFileStorageList(taskFileInfos, this))
            {
                references.Add(storage.GetDataReference());
            }

            return references;
        }

        #endregion Methods
    }
}
