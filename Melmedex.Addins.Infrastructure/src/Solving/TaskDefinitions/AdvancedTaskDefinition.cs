/*
 * Holds a task's extra file lists: additional inputs, additional outputs, input exclusions and
 * output exclusions. The lists are filled from optional input/output data, or copied from another
 * definition with new entries appended. The input and output enumerations yield the owner's
 * all-files-and-directories entries first, then the additional ones. The definition becomes either
 * a JobDefinition for sandboxless transfer, which rejects input exclusions and external inputs, or
 * the sandbox input/output lists of the base class, where exclusions are applied.
 */
using System.Collections.Generic;
using Melmedex.Addins.Infrastructure.Interfaces;
using Melmedex.Addins.Infrastructure.Solving.Data;
using Melmedex.Addins.Infrastructure.Solving.Rsm;
using Melmedex.Addins.Infrastructure.Solving.Sandboxing;
using Melmedex.Addins.Infrastructure.Solving.Sandboxing.TaskFiles;
using Melmedex.Addins.Infrastructure.Utilities;
using Melmedex.Utilities;
using Melmedex.JobManager;

namespace Melmedex.Addins.Infrastructure.Solving.TaskDefinitions
{

    /// <summary>
    /// An 'Advanced' representation of the definition of a Task.
    /// </summary>
    public class AdvancedTaskDefinition : TaskDefinitionBase
    {
        /// <summary>
        /// Input exclusions are applied only by DoProcessForSandbox; if this list is non-empty,
        /// ConvertToRsmCompatibleJobDefinition throws.
        /// </summary>
        private readonly List<TaskFileInfo> _inputExclusions;
        /// <summary>
        /// Output exclusions are yielded by GetOutputExclusions; the sandbox path rejects external
        /// entries here.
        /// </summary>
        private readonly List<TaskFileInfo> _outputExclusions;
        /// <summary>
        /// Additional inputs are yielded by GetInputFiles after the owner's
        /// all-files-and-directories entries.
        /// </summary>
        private readonly List<TaskFileInfo> _additionalInputs;
        /// <summary>
        /// Additional outputs are yielded by GetOutputFiles after the owner's
        /// all-files-and-directories entries.
        /// </summary>
        private readonly List<TaskFileInfo> _additionalOutputs;

        /// <summary>
        /// Creates an <see cref="AdvancedTaskDefinition"/> that will be fully functional.
        /// </summary>
        /// <param name="associatedTask"> The Task that this <see cref="AdvancedTaskDefinition"/> describes </param>
        public AdvancedTaskDefinition(SolverTask associatedTask)
            :this(associatedTask, RsmUtilities.CreateTaskName(associatedTask.Container.ContainerReference), false)
        {
        }

        /// <summary>
        /// The task name is built by RsmUtilities.CreateTaskName from the associated task's
        /// container reference, and no input or output data is supplied.
        /// </summary>
        public AdvancedTaskDefinition(SolverTask associatedTask, string taskType)
            : this(associatedTask, taskType, RsmUtilities.CreateTaskName(associatedTask.Container.ContainerReference))
        {
        }

        /// <summary>
        /// Only input data is given, so the output lists start empty.
        /// </summary>
        public AdvancedTaskDefinition(SolverTask associatedTask, string taskType, AdvancedTaskDefinitionInputData inputData)
            : this(associatedTask, taskType, RsmUtilities.CreateTaskName(associatedTask.Container.ContainerReference), inputData, null, false)
        {
        }

        /// <summary>
        /// Only output data is given, so the input lists start empty.
        /// </summary>
        public AdvancedTaskDefinition(SolverTask associatedTask, string taskType, AdvancedTaskDefinitionOutputData outputData)
            : this(associatedTask, taskType, RsmUtilities.CreateTaskName(associatedTask.Container.ContainerReference), null, outputData, false)
        {
        }

        /// <summary>
        /// The name is derived from the container reference, and both data objects are passed to
        /// the main constructor.
        /// </summary>
        public AdvancedTaskDefinition(SolverTask associatedTask, string taskType, AdvancedTaskDefinitionInputData inputData, AdvancedTaskDefinitionOutputData outputData)
            : this(associatedTask, taskType, RsmUtilities.CreateTaskName(associatedTask.Container.ContainerReference), inputData, outputData, false)
        {
        }

        /// <summary>
        /// Creates an <see cref="AdvancedTaskDefinition"/> with name given by <code>taskName</code>.
        /// </summary>
        /// <param name="associatedTask"> The Task that this <see cref="AdvancedTaskDefinition"/> describes </param>
        /// <param name="taskName"> The Name for the <see cref="AdvancedTaskDefinition"/> </param>
        public AdvancedTaskDefinition(SolverTask associatedTask, string taskType, string taskName)
            : this(associatedTask, taskType, taskName, false)
        {
        }

        /// <summary>
        /// The name is explicit; input lists start empty because inputData is passed as null.
        /// </summary>
        public AdvancedTaskDefinition(SolverTask associatedTask, string taskType, string taskName, AdvancedTaskDefinitionOutputData outputData)
            : this(associatedTask, taskType, taskName, null, outputData, false)
        {
        }

        /// <summary>
        /// The name is explicit; output lists start empty because outputData is passed as null.
        /// </summary>
        public AdvancedTaskDefinition(SolverTask associatedTask, string taskType, string taskName, AdvancedTaskDefinitionInputData inputData)
            : this(associatedTask, taskType, taskName, inputData, null, false)
        {
        }

        /// <summary>
        /// Creates an <see cref="AdvancedTaskDefinition"/> with name given by <code>taskName</code>, using the
        /// Input and Output data in <code>inputData</code>, and <code>outputData</code>.  If either <code>inputData</code>
        /// or <code>outputData</code> is <code>null</code>, the <see cref="AdvancedTaskDefinition"/> will have no additional
        /// Input/Output files, and no Input/Output exclusions.
        /// </summary>
        /// <param name="associatedTask"> The Task that this <see cref="AdvancedTaskDefinition"/> describes </param>
        /// <param name="taskName"> The Name for the <see cref="AdvancedTaskDefinition"/> </param>
        /// <param name="inputData"> The definition of the Input data for the Job. </param>
        /// <param name="outputData"> The definition of the Output data for the Job. </param>
        public AdvancedTaskDefinition(
               SolverTask associatedTask, string taskType, string taskName, AdvancedTaskDefinitionInputData inputData, AdvancedTaskDefinitionOutputData outputData)
            : this(associatedTask, taskType, taskName, inputData, outputData, false)
        {
        }

        /// <summary>
        /// Creates an <see cref="AdvancedTaskDefinition"/> with name given by <c>taskName</c>, which will operate in the context
        /// of the <c>workingDirectoryOwner</c>.
        /// </summary>
        /// <param name="taskName"> The Name for the <see cref="AdvancedTaskDefinition"/> </param>
        /// <param name="useTempDirSandbox"> Indicates whether or not the transfer directory of the Sandbox should be used as the Working Directory </param>
        internal AdvancedTaskDefinition(IOwnWorkingDirectory workingDirectoryOwner, string taskName, bool useTempDirSandbox)
            :this(workingDirectoryOwner, string.Empty, taskName, null, null, useTempDirSandbox)
        {
        }

        /// <summary>
        /// Neither data object is supplied, so all four lists start empty; the working directory
        /// owner and sandbox flag go straight to the base class.
        /// </summary>
        internal AdvancedTaskDefinition(IOwnWorkingDirectory workingDirectoryOwner, string taskType, string taskName, bool useTempDirSandbox)
            : this(workingDirectoryOwner, taskType, taskName, null, null, useTempDirSandbox)
        {
        }

        /// <summary>
        /// This is the main constructor that the public and internal overloads chain to. Each list
        /// is a fresh copy, so adding to the data objects after construction does not change this
        /// definition.
        /// </summary>
        internal AdvancedTaskDefinition(
               IOwnWorkingDirectory workingDirectoryOwner,
               string taskType,
               string taskName,
               AdvancedTaskDefinitionInputData inputData,
               AdvancedTaskDefinitionOutputData outputData,
               bool useTempDirSandbox)
            : base(taskName, workingDirectoryOwner, taskType, useTempDirSandbox)
        {
            // Null input data yields empty lists rather than null, so later enumerations and the
            // Count check in ConvertToRsmCompatibleJobDefinition never meet a null list.
            if (inputData == null)
            {
                this._additionalInputs = new List<TaskFileInfo>();
                this._inputExclusions = new List<TaskFileInfo>();
            }
            else
            {
                // Entries are taken as given from the data object; this constructor applies no
                // further inclusion or exclusion filtering.
                this._additionalInputs = new List<TaskFileInfo>(inputData.AdditionalInclusions);
                this._inputExclusions = new List<TaskFileInfo>(inputData.Exclusions);
            }

            // Null output data is handled like null input data: both output lists start empty.
            if (outputData == null)
            {
                this._additionalOutputs = new List<TaskFileInfo>();
                this._outputExclusions = new List<TaskFileInfo>();
            }
            else
            {
                this._additionalOutputs = new List<TaskFileInfo>(outputData.AdditionalInclusions);
                this._outputExclusions = new List<TaskFileInfo>(outputData.Exclusions);
            }
        }

        /// <summary>
        /// This copies name, owner, job type, sandbox flag and all four lists, with nothing
        /// appended.
        /// </summary>
        internal AdvancedTaskDefinition(AdvancedTaskDefinition otherAdvancedTaskDefinition)
            : this(otherAdvancedTaskDefinition, null, null)
        {
        }

        /// <summary>
        /// The copy constructor keeps the base settings of the other definition. Each of its lists
        /// is copied, then any appended entries are added after the existing ones.
        /// </summary>
        internal AdvancedTaskDefinition(
            AdvancedTaskDefinition otherAdvancedTaskDefinition,
            IEnumerable<TaskFileInfo> inputsToAppend,
            IEnumerable<TaskFileInfo> outputsToAppend)
            : base(otherAdvancedTaskDefinition.TaskName, otherAdvancedTaskDefinition.Owner, otherAdvancedTaskDefinition.JobType, otherAdvancedTaskDefinition.UseTempDirSandbox)
        {
            if (otherAdvancedTaskDefinition == null)
                throw new System.ArgumentNullException("otherAdvancedTaskDefinition");
            // With a null append set, the other definition's input lists are copied unchanged.
            if (inputsToAppend == null)
            {
                _additionalInputs = new List<TaskFileInfo>(otherAdvancedTaskDefinition._additionalInputs);
                _inputExclusions = new List<TaskFileInfo>(otherAdvancedTaskDefinition._inputExclusions);
            }
            else
            {
                // Appended items are split: the output of RsmUtilities.GetInclusionsOnly goes
                // after the existing additional inputs, and GetExclusionsOnly feeds the input
                // exclusions. For example, existing inputs [A] and appended [B] give [A, B].
                _additionalInputs = new List<TaskFileInfo>(ListOperations.Concatenate(otherAdvancedTaskDefinition._additionalInputs, RsmUtilities.GetInclusionsOnly(inputsToAppend)));
                _inputExclusions = new List<TaskFileInfo>(ListOperations.Concatenate(otherAdvancedTaskDefinition._inputExclusions, RsmUtilities.GetExclusionsOnly(inputsToAppend)));
            }
            // Outputs follow the same rule as inputs: a null append set copies both output lists
            // unchanged.
            if (outputsToAppend == null)
            {
                _additionalOutputs = new List<TaskFileInfo>(otherAdvancedTaskDefinition._additionalOutputs);
                _outputExclusions = new List<TaskFileInfo>(otherAdvancedTaskDefinition._outputExclusions);
            }
            else
            {
                // Appended outputs are split the same way, into additional outputs and output
                // exclusions.
                _additionalOutputs = new List<TaskFileInfo>(ListOperations.Concatenate(otherAdvancedTaskDefinition._additionalOutputs, RsmUtilities.GetInclusionsOnly(outputsToAppend)));
                _outputExclusions = new List<TaskFileInfo>(ListOperations.Concatenate(otherAdvancedTaskDefinition._outputExclusions, RsmUtilities.GetExclusionsOnly(outputsToAppend)));
            }
        }

        /// <summary>
        /// Returns a new definition, so this instance's lists stay as they were.
        /// </summary>
        internal override TaskDefinitionBase CloneWithAdditionalInputsAndOutputs(
            IEnumerable<TaskFileInfo> inputsToAppend,
            IEnumerable<TaskFileInfo> outputsToAppend)
        {
            return new AdvancedTaskDefinition(this, inputsToAppend, outputsToAppend);
        }

        /// <summary>
        /// Creates a RSM-compatible JobDefinition based on sandboxless file transfer (ie. assumes that the Working Directory of the task will be used)
        /// </summary>
        internal override JobDefinition ConvertToRsmCompatibleJobDefinition()
        {
            // The sandboxless path has no step that removes excluded inputs, so any input
            // exclusion makes it throw.
            if (_inputExclusions.Count > 0)
            {
                throw new System.NotSupportedException("Using Input Exclusions without Sandboxing enabled is not currently supported.  To take advantage of the Input Exclusion feature, Sandboxing must be enabled");
            }

            // Only the additional inputs are checked for external entries; the owner's all-files
            // entries are not passed through GetExternalOnly.
            if (ListOperations.Count(RsmUtilities.GetExternalOnly(_additionalInputs)) > 0)
            {
                throw new System.NotSupportedException("RSM does not support external inputs.  In order to use external inputs, Sandboxing must be enabled");
            }

            // Entries accepted by TaskFileInfo.IsNotAnAllFilesTask are converted below; the rest
            // are dropped.
            List<JobFileInfo> inputFiles = new List<JobFileInfo>();
            List<JobFileInfo> outputFiles = new List<JobFileInfo>();

            // add all inputs (no exclusions)
            inputFiles.AddRange(RsmUtilities.ConvertTaskInfoListToJobInfoList(FunctionalOperations.Filter<TaskFileInfo>(TaskFileInfo.IsNotAnAllFilesTask, GetInputFiles())));

            // add all the outputs
            outputFiles.AddRange(RsmUtilities.ConvertTaskInfoListToJobInfoList(FunctionalOperations.Filter<TaskFileInfo>(TaskFileInfo.IsNotAnAllFilesTask, GetOutputFiles())));

            // add just the exclusions:
            IEnumerable<TaskFileInfo> outputExclusions = FunctionalOperations.Filter<TaskFileInfo>(TaskFileInfo.IsTaskFileInfoAFile, GetOutputExclusions());
            // Output exclusions that pass TaskFileInfo.IsTaskFileInfoAFile are added to the same
            // output list as the outputs, not to a separate list.
            outputFiles.AddRange(RsmUtilities.ConvertTaskInfoListToJobInfoList(outputExclusions));

            // The job uses the owner's working directory and this definition's name and job type,
            // with automatic download.
            return new JobDefinition(inputFiles, outputFiles, Owner.WorkingDirectory, TaskName, JobType, DownloadOption.Automatic, true, true);
        }

        /// <summary>
        /// This is a lazy iterator, so the owner's entries are fetched again on each enumeration
        /// and reflect its state at that moment.
        /// </summary>
        internal override IEnumerable<TaskFileInfo> GetOutputFiles()
        {
            foreach (TaskFileInfo taskFileInfo in TaskInfoFactory.InternalAllFilesAndDirectories(Owner))
            {
                yield return taskFileInfo;
            }
            foreach (TaskFileInfo taskFileInfo in _additionalOutputs)
            {
                yield return taskFileInfo;
            }
        }

        /// <summary>
        /// Inputs follow the same lazy order as outputs: the owner's all-files-and-directories
        /// entries, then the additional inputs.
        /// </summary>
        internal override IEnumerable<TaskFileInfo> GetInputFiles()
        {
            foreach (TaskFileInfo taskFileInfo in TaskInfoFactory.InternalAllFilesAndDirectories(Owner))
            {
                yield return taskFileInfo;
            }
            foreach (TaskFileInfo taskFileInfo in _additionalInputs)
            {
                yield return taskFileInfo;
            }
        }

        /// <summary>
        /// Yielding item by item hands callers a sequence rather than the private list itself.
        /// </summary>
        internal override IEnumerable<TaskFileInfo> GetOutputExclusions()
        {
            foreach (TaskFileInfo taskFileInfo in _outputExclusions)
            {
                yield return taskFileInfo;
            }
        }

        // advanced jobs do not have Files to Sync
        internal override IEnumerable<TaskFileInfo> GetSynchronizeFiles()
        {
            // Every call throws, so callers must not ask this type for files to synchronize.
            throw new System.NotSupportedException();
        }

        /// <summary>
        /// Outputs and output exclusions are checked for external entries and added to the sandbox
        /// lists. Inputs and input exclusions then have their wildcards expanded, exclusions are
        /// removed from the inputs, and the rest go to SandboxInputList.
        /// </summary>
        protected override void DoProcessForSandbox()
        {
            // A throw partway through leaves the outputs added before it in SandboxOutputList.
            foreach (TaskFileInfo taskFileInfo in this.GetOutputFiles())
            {
                if (taskFileInfo.IsExternal)
                    throw new System.InvalidOperationException("External output files are not valid");
                SandboxOutputList.Add(taskFileInfo);
            }

            // Output exclusions are checked the same way as outputs and go to
            // SandboxOutputExclusionList.
            foreach (TaskFileInfo taskFileInfo in this.GetOutputExclusions())
            { 
                if (taskFileInfo.IsExternal)
                    throw new System.InvalidOperationException("External output exclusions are not valid");
                SandboxOutputExclusionList.Add(taskFileInfo);
            }

            // Both lists are expanded by RsmUtilities.ExpandWildsInTaskFileList before
            // RemoveExclusions compares them. Unlike the sandboxless path, external additional
            // inputs are not rejected here.
            List<TaskFileInfo> candidateInputFiles =
                new List<TaskFileInfo>(RsmUtilities.ExpandWildsInTaskFileList(GetInputFiles()));
            List<TaskFileInfo> candidateInputExclusions = new List<TaskFileInfo>(
                RsmUtilities.ExpandWildsInTaskFileList(_inputExclusions));
            IEnumerable<TaskFileInfo> finalInputFileList =
                RsmUtilities.RemoveExclusions(candidateInputFiles, candidateInputExclusions);
            // Only inputs left after the exclusions are removed reach the sandbox input list.
            SandboxInputList.AddRange(finalInputFileList);
        }
    }
}
