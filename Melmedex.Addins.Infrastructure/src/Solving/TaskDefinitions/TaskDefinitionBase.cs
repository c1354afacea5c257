using System;
using System.Collections.Generic;
using System.IO;
using Melmedex.Addins.Infrastructure.Solving.Rsm;
using Melmedex.Addins.Infrastructure.Solving.Sandboxing.TaskFiles;
using Melmedex.Addins.Infrastructure.Solving.Data;
using Melmedex.Addins.Infrastructure.Interfaces;
using Melmedex.Addins.Infrastructure.Utilities;
using Melmedex.JobManager;

namespace Melmedex.Addins.Infrastructure.Solving.TaskDefinitions
{
    /// <summary>
    /// Contains all the relevant data to process a simple or complicated task for SandBoxTaskManager.
    /// </summary>
    public abstract class TaskDefinitionBase
    {
        #region Private Class Members
        /// <summary>
        /// Every field here except processed is fixed at construction. The sandbox lists are filled
        /// only by DoProcessForSandbox in a derived class.
        /// </summary>
        readonly string taskName;
        readonly string taskType;
        readonly bool useTempDirSandbox;
        readonly IOwnWorkingDirectory workingDirectoryOwner;
        /// <summary>
        /// This flag guards the GetSandbox*TaskFiles getters. It is set only after
        /// DoProcessForSandbox returns normally.
        /// </summary>
        bool processed;
        readonly List<TaskFileInfo> sandboxInputList = new List<TaskFileInfo>();
        readonly List<TaskFileInfo> sandboxOutputList = new List<TaskFileInfo>();
        readonly List<TaskFileInfo> sandboxOutputExclusionList = new List<TaskFileInfo>();
        readonly List<TaskFileInfo> sandboxSynchronizeList = new List<TaskFileInfo>();
        #endregion

        #region Constructor
        /// <summary>
        /// Initializes a new instance of the <see cref="TaskDefinitionBase"/> class.
        /// </summary>
        /// <param name="newOwner">The new owner.</param>
        /// <param name="otherTaskDefinition">The other task definition.</param>
        protected TaskDefinitionBase(IOwnWorkingDirectory newOwner, TaskDefinitionBase otherTaskDefinition)
            : this(otherTaskDefinition.taskName, newOwner, otherTaskDefinition.useTempDirSandbox, otherTaskDefinition.JobType)
        {}

        /// <summary>
        /// Creates a new <see cref="TaskDefinitionBase" /> instance.
        /// </summary>
        /// <param name="taskName">The name of this task definition.  This name also gets associated with the task name system wide as well.</param>
        /// <param name="useTempDirSandbox">Whether or not to use the temporary directory for our working directory.</param>
        /// <param name="jobType">Type of the job.</param>
        /// <param name="owner">The object the owns this task and it's file.  It also usually represents the working directory where this task will act.</param>
        protected TaskDefinitionBase(string taskName, IOwnWorkingDirectory owner, bool useTempDirSandbox, string jobType) : this(taskName, owner, jobType, useTempDirSandbox)
        {}

        /// <summary>
        /// Initializes a new instance of the <see cref="TaskDefinitionBase" /> class.
        /// </summary>
        /// <param name="taskName">The name of this task definition.  This name also gets associated with the task name system wide as well.</param>
        /// <param name="owner">The object the owns this task and will act as a working directory where this task will act.</param>
        /// <param name="taskType">Type of the task.</param>
        /// <param name="useTempDirSandbox">Whether or not to use the temporary directory for our working directory.</param>
        /// <exception cref="ArgumentNullException">taskName</exception>
        /// <exception cref="System.ArgumentNullException">owner</exception>
        protected TaskDefinitionBase(string taskName, IOwnWorkingDirectory owner, string taskType, bool useTempDirSandbox)
        {
              // An empty name is rejected too, although the exception type is
              // ArgumentNullException. The name becomes the solve manager task name.
              if (string.IsNullOrEmpty(taskName)) 
                  throw new ArgumentNullException("taskName"); 
            if (owner == null) 
                throw new ArgumentNullException("owner"); 
 
            // The task type may be null or empty. ConvertToRsmCompatibleJobDefinition then uses an
            // empty job definition file name.
            this.taskType = taskType; 
            this.taskName = taskName; 
            this.workingDirectoryOwner = owner;
            this.useTempDirSandbox = useTempDirSandbox;
        }
        #endregion

        #region Public Properties
        internal virtual IOwnWorkingDirectory Owner
        {
            get { return workingDirectoryOwner; }
        }

        internal bool UseTempDirSandbox
        {
            get
            {
                return useTempDirSandbox;
            }
        }

        internal string TaskName
        {
            get { return taskName; }
        }

        internal string JobType
        {
            get { return taskType; }
        }
        #endregion

        #region Internal and Protected helper methods and properties
        /// <summary>
        /// Gets the sandbox input list.
        /// </summary>
        /// <value>The sandbox input list.</value>
        protected List<TaskFileInfo> SandboxInputList
        {
            get { return sandboxInputList; }
        }

        /// <summary>
        /// Gets the sandbox output list.
        /// </summary>
        /// <value>The sandbox output list.</value>
        protected List<TaskFileInfo> SandboxOutputList
        {
            get { return sandboxOutputList; }
        }

        /// <summary>
        /// Gets the sandbox output exclusion list.
        /// </summary>
        /// <value>The sandbox output exclusion list.</value>
        protected List<TaskFileInfo> SandboxOutputExclusionList
        {
            get { return sandboxOutputExclusionList; }
        }

        /// <summary>
        /// Gets the sandbox synchronize list.
        /// </summary>
        /// <value>The sandbox synchronize list.</value>
        protected List<TaskFileInfo> SandboxSynchronizeList
        {
            get { return sandboxSynchronizeList; }
        }
        #endregion

        #region Internal and Protected helper methods
        /// <summary>
        /// This runs lazily, so CreateStorageObject is called again each time the result is
        /// enumerated.
        /// </summary>
        internal static IEnumerable<TaskFileStorage> GenerateTaskFileStorageList(IEnumerable<TaskFileInfo> taskFileList, IOwnWorkingDirectory associatedSandbox)
        {
            foreach (TaskFileInfo os in taskFileList)
            {
                yield return os.CreateStorageObject(associatedSandbox);
            }
        }

        /// <summary>
        /// One task file entry can yield several absolute files, for example when it holds a
        /// wildcard pattern.
        /// </summary>
        internal static IEnumerable<FileInfo> TaskFileInfoListToAbsoluteFileInfoList(IEnumerable<TaskFileInfo> taskFileList)
        {
            foreach(TaskFileInfo tfi in taskFileList)
            {
                foreach(FileInfo fi in tfi.GetFiles())
                {
                    yield return fi;
                }
            }
        }

        /// <summary>
        /// Clones this task definition with additional inputs and outputs.
        /// </summary>
        /// <param name="inputsToAppend">The inputs to append.</param>
        /// <param name="outputsToAppend">The outputs to append.</param>
        /// <returns></returns>
        /// <exception cref="System.NotSupportedException">This operation is not supported</exception>
        /// <remarks>This needs to be overridden if it is going to be used</remarks>
        internal virtual TaskDefinitionBase CloneWithAdditionalInputsAndOutputs(IEnumerable<TaskFileInfo> inputsToAppend, IEnumerable<TaskFileInfo> outputsToAppend)
        {
            throw new NotSupportedException("This operation is not supported");
        }
        #endregion
         
        #region Internal Task Abstract Methods
        /// <summary>
        /// Gets the output files required by this task.
        /// </summary>
        /// <returns></returns>
        internal abstract IEnumerable<TaskFileInfo> GetOutputFiles();

        /// <summary>
        /// Gets the input files required by this task.
        /// </summary>
        /// <returns></returns>
        internal abstract IEnumerable<TaskFileInfo> GetInputFiles();

        /// <summary>
        /// Gets the synchronize files required by this task
        /// </summary>
        /// <returns></returns>
        internal abstract IEnumerable<TaskFileInfo> GetSynchronizeFiles();

        /// <summary>
        /// Gets the output exclusions required by this task.
        /// </summary>
        /// <returns></returns>
        internal abstract IEnumerable<TaskFileInfo> GetOutputExclusions();
        #endregion

        #region RSM and Lightweight Sandboxing helper methods.
        /// <summary>
        /// Converts to rsm compatible job definition.
        /// </summary>
        /// <returns></returns>
        internal virtual JobDefinition ConvertToRsmCompatibleJobDefinition()
        {            
            // Entries that mean all files are dropped, because the job definition takes only
            // explicit files. Exclusions are never passed on at all.
            IEnumerable<JobFileInfo> rsmCompatibleInputFiles = FunctionalOperations.Filter<JobFileInfo>(RsmUtilities.JobFileInfoIsNotAnAllFiles, GetInputFilesAsJobFileInfo());
            IEnumerable<JobFileInfo> rsmCompatibleOutputFiles = FunctionalOperations.Filter<JobFileInfo>(RsmUtilities.JobFileInfoIsNotAnAllFiles, GetOutputFilesAsJobFileInfo());
            
            string jobDefininition;
            // For example, a JobType of "Mesh" gives "MeshJob.xml". With no type, an empty string
            // is passed in place of a file name.
            if (string.IsNullOrEmpty(JobType))
                jobDefininition = string.Empty;
            else
                jobDefininition = JobType + "Job.xml";
                            
            return new JobDefinition(rsmCompatibleInputFiles, rsmCompatibleOutputFiles, Owner.WorkingDirectory, taskName, JobType, jobDefininition, DownloadOption.Download, true, true);
        }
        #endregion

        #region Process For Sandbox
        /// <summary>
        /// Processes for sandbox.
        /// </summary>
        internal void ProcessForSandbox()
        {
            // If DoProcessForSandbox throws, processed stays false and any entries it already
            // added remain. A retry would add them again.
            DoProcessForSandbox();
            processed = true;
        }

        /// <summary>
        /// Does the process for sandbox.
        /// </summary>
        protected abstract void DoProcessForSandbox();
        #endregion

        #region Lightweight Sandbox helpers
        internal IEnumerable<JobFileInfo> GetInputFilesAsJobFileInfo()
        {
            return RsmUtilities.ConvertTaskInfoListToJobInfoList(GetInputFiles());
        }

        internal IEnumerable<JobFileInfo> GetOutputFilesAsJobFileInfo()
        {
            return RsmUtilities.ConvertTaskInfoListToJobInfoList(GetOutputFiles());
        }

        internal IEnumerable<FileInfo> GetInputFilesAsAbsoluteFileInfo()
        {
            return TaskFileInfoListToAbsoluteFileInfoList(GetInputFiles());
        }

        internal IEnumerable<FileInfo> GetOutputFilesAsAbsoluteFileInfo()
        {
            return TaskFileInfoListToAbsoluteFileInfoList(GetOutputFiles());
        }

        /// <summary>
        /// Gets the sandbox input files as TaskFileInfo.
        /// </summary>
        /// <returns></returns>
        internal List<TaskFileInfo> GetSandboxInputTaskFiles()
        {
            // A copy is returned, so callers can change the result without touching the sandbox
            // list.
            if (!processed)
                throw new InvalidOperationException("ProcessForSandbox must be called prior to using this property");
            return new List<TaskFileInfo>(sandboxInputList);
        }

        /// <summary>
        /// Gets the sandbox output files as TaskFileInfo.
        /// </summary>
        /// <returns></returns>
        internal List<TaskFileInfo> GetSandboxOutputTaskFiles()
        {
            if (!processed)
                throw new InvalidOperationException("ProcessForSandbox must be called prior to using this property");

            return new List<TaskFileInfo>(sandboxOutputList);
        }

        /// <summary>
        /// Gets the sandbox output task exclusion files.
        /// </summary>
        /// <returns></returns>
        internal List<TaskFileInfo> GetSandboxOutputExclusionTaskFiles()
        {
            if (!processed) 
                throw new InvalidOperationException ("ProcessForSandbox must be called prior to using this property"); 
 
            return new List<TaskFileInfo>(sandboxOutputExclusionList); 
        }

        internal List<TaskFileInfo> GetSandboxSynchronizeTaskFiles()
        {
            if (!processed)
                throw new InvalidOperationException("ProcessForSandbox must be called prior to using this property");

            return new List<TaskFileInfo>(sandboxSynchronizeList);
        }
        #endregion
    }
}
