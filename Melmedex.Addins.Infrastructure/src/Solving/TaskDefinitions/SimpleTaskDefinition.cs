using System;
using System.Collections.Generic;
using System.Linq;
using Melmedex.Addins.Infrastructure.Solving.Data;
using Melmedex.Addins.Infrastructure.Solving.Rsm;
using Melmedex.Utilities;
using Melmedex.Addins.Infrastructure.Solving.Sandboxing.TaskFiles;
using Melmedex.Addins.Infrastructure.Interfaces;

namespace Melmedex.Addins.Infrastructure.Solving.TaskDefinitions
{
    /// <summary>
    ///  This type of task definition is often preferred over CommandLineTaskDefinition.  The goal of this type of task is to explicitly define what the inputs and outputs of the external process are so that we can properly sandbox this type of task.  Otherwise we open the door to the potential of using file wild cards and recursively copying directories.   This type of task definition is better suited for systems/solvers that we know more about (rather than  CommandLineTaskDefinition which is best suited of cases where we do not have much details of the target system/solver).  It's also important to know that cleanup of the pre and post sandbox is different depending on which task definition you use.  PreProcessing snd PostProcessing tasks are cleaned up.  Scripting tasks are left intact for efficient re-usage.
    /// </summary>
    public class SimpleTaskDefinition : TaskDefinitionBase
    {
        readonly List<TaskFileInfo> inputFiles;
        readonly List<TaskFileInfo> outputFiles;
        readonly List<TaskFileInfo> outputExclusions;
        readonly List<TaskFileInfo> synchronizeFiles;

        /// <summary>
        /// Initializes a new instance of the <see cref="SimpleTaskDefinition"/> class.
        /// </summary>
        /// <param name="associatedTask">The associated task.</param>
        public SimpleTaskDefinition(SolverTask associatedTask)
            : this(RsmUtilities.CreateTaskName(associatedTask.Container.ContainerReference), associatedTask)
        {
        }

        /// <summary>
        /// Creates a new <see cref="TaskDefinition" /> instance. The sandboxed directory where all output files will be populated is created and canNOT be changed.
        /// </summary>
        /// <param name="associatedTask">The <see cref="ISandboxableTask" /> that is associated with the new <see cref="TaskDefinition" /> object being created.</param>
        /// <param name="inputFiles">The input files required for the operation to execute.</param>
        /// <param name="outputFiles">The output files expected to be produced after execution of the scripting task.</param>
        public SimpleTaskDefinition(SolverTask associatedTask, IEnumerable<TaskFileInfo> inputFiles, IEnumerable<TaskFileInfo> outputFiles)
            : this(RsmUtilities.CreateTaskName(associatedTask.Container.ContainerReference), associatedTask, inputFiles, outputFiles)
        {
        }

        /// <summary>
        /// Creates a new <see cref="TaskDefinition" /> instance. The sandboxed directory where all output files will be populated is created and canNOT be changed.
        /// </summary>
        /// <param name="associatedTask">The <see cref="ISandboxableTask" /> that is associated with the new <see cref="TaskDefinition" /> object being created.</param>
        /// <param name="taskType">The type or purpose of this task.  Example: Pre, Post, Mesh, FLUENT, Mechanical Melmedex, etc.</param>
        /// <param name="inputFiles">The input files required for the operation to execute.</param>
        /// <param name="outputFiles">The output files expected to be produced after execution of the scripting task.</param>
        public SimpleTaskDefinition(SolverTask associatedTask, string taskType, IEnumerable<TaskFileInfo> inputFiles, IEnumerable<TaskFileInfo> outputFiles)
            : this(RsmUtilities.CreateTaskName(associatedTask.Container.ContainerReference), associatedTask, taskType, inputFiles, outputFiles)
        {
        }

        /// <summary>
        /// Creates a new <see cref="TaskDefinition" /> instance. The sandboxed directory where all output files will be populated is created and canNOT be changed. Provide a list of files to synchronize between the Input and output directories as runtime.
        /// </summary>
        /// <param name="associatedTask">The <see cref="ISandboxableTask" /> that is associated with the new <see cref="TaskDefinition" /> object being created.</param>
        /// <param name="taskType">The type or purpose of this task.  Example: Pre, Post, Mesh, FLUENT, Mechanical Melmedex, etc.</param>
        /// <param name="inputFiles">The input files required for the operation to execute.</param>
        /// <param name="outputFiles">The output files expected to be produced after execution of the scripting task.</param>
        /// <param name="synchronizeList">The files to synchronize in both the input and output directories at runtime.</param>
        public SimpleTaskDefinition(SolverTask associatedTask, string taskType, IEnumerable<TaskFileInfo> inputFiles, IEnumerable<TaskFileInfo> outputFiles, IEnumerable<TaskFileInfo> synchronizeList)
            : this(RsmUtilities.CreateTaskName(associatedTask.Container.ContainerReference), associatedTask, taskType, inputFiles, outputFiles, synchronizeList, false)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="SimpleTaskDefinition"/> class.
        /// </summary>
        /// <param name="taskName">The task name.</param>
        /// <param name="associatedTask">The associated task.</param>
        public SimpleTaskDefinition(string taskName, SolverTask associatedTask)
            : this(taskName, associatedTask, null, null)
        {
        }

        /// <summary>
        /// Creates a new <see cref="TaskDefinition" /> instance. The sandboxed directory where all output files will be populated is created and canNOT be changed.
        /// </summary>
        /// <param name="associatedTask">The <see cref="ISandboxableTask" /> that is associated with the new <see cref="TaskDefinition" /> object being created.</param>
        /// <param name="taskName">The name of this task definition.  This name also gets associated with the task name system wide as well.</param>
        /// <param name="inputFiles">The input files required for the operation to execute.</param>
        /// <param name="outputFiles">The output files expected to be produced after execution of the scripting task.</param>
        public SimpleTaskDefinition(string taskName, SolverTask associatedTask, IEnumerable<TaskFileInfo> inputFiles, IEnumerable<TaskFileInfo> outputFiles)
            : this(taskName, associatedTask, string.Empty, inputFiles, outputFiles, null, false)
        {
        }

        /// <summary>
        /// Creates a new <see cref="TaskDefinition" /> instance. The sandboxed directory where all output files will be populated is created and canNOT be changed.
        /// </summary>
        /// <param name="associatedTask">The <see cref="ISandboxableTask" /> that is associated with the new <see cref="TaskDefinition" /> object being created.</param>
        /// <param name="taskName">The name of this task definition.  This name also gets associated with the task name system wide as well.</param>
        /// <param name="taskType">The type or purpose of this task.  Example: Pre, Post, Mesh, FLUENT, Mechanical Melmedex, etc.</param>
        /// <param name="inputFiles">The input files required for the operation to execute.</param>
        /// <param name="outputFiles">The output files expected to be produced after execution of the scripting task.</param>
        public SimpleTaskDefinition(string taskName, SolverTask associatedTask, string taskType, IEnumerable<TaskFileInfo> inputFiles, IEnumerable<TaskFileInfo> outputFiles)
            : this(taskName, associatedTask, taskType, inputFiles, outputFiles, null, false)
        {
        }

        /// <summary>
        /// Creates a new <see cref="TaskDefinition" /> instance. The sandboxed directory where all output files will be populated is created and canNOT be changed.
        /// </summary>
        /// <param name="taskName">The name of this task definition.  This name also gets associated with the task name system wide as well.</param>
        /// <param name="workingDirectoryOwner">The object the owns this task and it's file.  It also usually represents the working directory where this task will act.</param>
        /// <param name="taskType">The type or purpose of this task.  Example: Pre, Post, Mesh, FLUENT, Mechanical Melmedex, etc.</param>
        /// <param name="inputFiles">The input files required for the operation to execute.</param>
        /// <param name="outputFiles">The output files expected to be produced after execution of the scripting task.</param>
        /// <param name="useTempDirSandbox">Whether or not to use the temporary directory for our working directory.</param>
        public SimpleTaskDefinition(string taskName, IOwnWorkingDirectory workingDirectoryOwner, string taskType, IEnumerable<TaskFileInfo> inputFiles, IEnumerable<TaskFileInfo> outputFiles, bool useTempDirSandbox)
            : this(taskName, workingDirectoryOwner, taskType, inputFiles, outputFiles, null, useTempDirSandbox)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="SimpleTaskDefinition"/> class.
        /// </summary>
        /// <param name="taskName">Name of the task.</param>
        /// <param name="workingDirectoryOwner">The working directory owner.</param>
        /// <param name="taskType">The type or purpose of this task.  Example: Pre, Post, Mesh, FLUENT, Mechanical Melmedex, etc.</param>
        /// <param name="inputFiles">The input files.</param>
        /// <param name="outputFiles">The output files.</param>
        /// <param name="synchronizeFiles">The synchronize files.</param>
        /// <param name="useTempDirSandbox">if set to <c>true</c> [use temporary dir sandbox].</param>
        /// <exception cref="System.InvalidOperationException">SimpleTaskDefinition is used for explicit input &amp; output definition, thus, adding an exclusion is not logical</exception>
        /// <exception cref="System.InvalidOperationException">External output files are not valid</exception>
        internal SimpleTaskDefinition(string taskName, IOwnWorkingDirectory workingDirectoryOwner, string taskType, IEnumerable<TaskFileInfo> inputFiles, IEnumerable<TaskFileInfo> outputFiles, IEnumerable<TaskFileInfo> synchronizeFiles, bool useTempDirSandbox)
            : base(taskName, workingDirectoryOwner, taskType, useTempDirSandbox)
        {
            // A null input list is treated as no inputs, so the getters and the sandbox processing
            // never have to check for null.
            if (inputFiles == null)
                this.inputFiles = new List<TaskFileInfo>();
            else
            {
                // Inputs must be explicit files. Any exclusion entry rejects the whole list, and
                // nothing from it is stored.
                if (ListOperations.Count(RsmUtilities.GetExclusionsOnly(inputFiles)) > 0)
                    throw new InvalidOperationException("SimpleTaskDefinition is used for explicit input & output definition, thus, adding an exclusion is not logical");
                // The inputs are copied only after both checks pass, so a rejected list leaves no
                // partial state behind.
                RsmUtilities.AssertNoWildExternals(inputFiles);
                this.inputFiles = new List<TaskFileInfo>(inputFiles);
            }

            // A null output list gives both the output list and the exclusion list as empty, so
            // neither field is ever null.
            if (outputFiles == null)
            {
                this.outputFiles = new List<TaskFileInfo>();
                this.outputExclusions = new List<TaskFileInfo>();
            }
            else
            {
                // Outputs are collected inside the working folder, so a single external entry
                // rejects the whole list.
                if (ListOperations.Count(RsmUtilities.GetExternalOnly(outputFiles)) > 0)
                    throw new InvalidOperationException("External output files are not valid");
                // Exclusions are allowed for outputs, unlike inputs. One caller's list is split
                // into exclusions and inclusions, so each entry lands in exactly one of the two
                // fields.
                this.outputExclusions = new List<TaskFileInfo>(RsmUtilities.GetExclusionsOnly(outputFiles));
                this.outputFiles = new List<TaskFileInfo>(RsmUtilities.GetInclusionsOnly(outputFiles));
            }

            // Synchronised files are copied as given, with no exclusion or external check, unlike
            // inputs and outputs.
            if (synchronizeFiles == null)
                this.synchronizeFiles = new List<TaskFileInfo>();
            else
                this.synchronizeFiles = new List<TaskFileInfo>(synchronizeFiles);
        }

        /// <summary>
        /// This is a plain copy. Passing null for both append lists keeps the source's lists
        /// unchanged.
        /// </summary>
        internal SimpleTaskDefinition(SimpleTaskDefinition otherSimpleTaskDefinition)
            : this(otherSimpleTaskDefinition, null, null)
        { }

        /// <summary>
        /// The base constructor reads from the source before the null check below can run. A null
        /// source therefore fails with a NullReferenceException rather than ArgumentNullException.
        /// </summary>
        internal SimpleTaskDefinition(SimpleTaskDefinition otherSimpleTaskDefinition, IEnumerable<TaskFileInfo> inputsToAppend, IEnumerable<TaskFileInfo> outputsToAppend)
            : base (otherSimpleTaskDefinition.TaskName, otherSimpleTaskDefinition.Owner, otherSimpleTaskDefinition.JobType, otherSimpleTaskDefinition.UseTempDirSandbox)
        {
            // This null check is only reached when the source is not null.
            if (otherSimpleTaskDefinition == null)
                throw new ArgumentNullException("otherSimpleTaskDefinition");

            // The appended inputs skip the exclusion and wildcard-external checks that the main
            // constructor applies. Anything appended here is taken as given.
            if(inputsToAppend == null)
                this.inputFiles = new List<TaskFileInfo>(otherSimpleTaskDefinition.inputFiles);
            else
                this.inputFiles = new List<TaskFileInfo>(ListOperations.Concatenate(otherSimpleTaskDefinition.inputFiles, inputsToAppend));

            // Each list is copied, so later changes to the clone never reach the source
            // definition.
            if (outputsToAppend == null)
            {
                this.outputFiles = new List<TaskFileInfo>(otherSimpleTaskDefinition.outputFiles);
                this.outputExclusions = new List<TaskFileInfo>(otherSimpleTaskDefinition.outputExclusions);
            }
            else
            {
                // Appended outputs are split the same way as in the main constructor, with
                // inclusions going to outputs. The external-output check is not repeated here.
                this.outputFiles = new List<TaskFileInfo>(ListOperations.Concatenate(otherSimpleTaskDefinition.outputFiles, RsmUtilities.GetInclusionsOnly(outputsToAppend)));
                // Appended exclusions come after the source's own exclusions, and the source's
                // order is kept.
                this.outputExclusions = new List<TaskFileInfo>(ListOperations.Concatenate(otherSimpleTaskDefinition.outputExclusions, RsmUtilities.GetExclusionsOnly(outputsToAppend)));
            }

            // The synchronised list cannot be extended through cloning; it is always the source's
            // list.
            this.synchronizeFiles = new List<TaskFileInfo>(otherSimpleTaskDefinition.synchronizeFiles);
        }

        /// <summary>
        /// This override backs the base method, which otherwise throws NotSupportedException.
        /// </summary>
        internal override TaskDefinitionBase CloneWithAdditionalInputsAndOutputs(IEnumerable<TaskFileInfo> inputsToAppend, IEnumerable<TaskFileInfo> outputsToAppend)
        {
            return new SimpleTaskDefinition(this, inputsToAppend, outputsToAppend);
        }

        /// <summary>
        /// Gets the output files required by this task.
        /// </summary>
        /// <returns>ReadOnlyCollection&lt;TaskFileInfo&gt;.</returns>
        internal override IEnumerable<TaskFileInfo> GetOutputFiles()
        {
            // The list is yielded lazily rather than returned directly, so callers cannot cast it
            // back to List and change it. The enumeration reflects the list at the time it is
            // iterated.
            foreach (TaskFileInfo os in outputFiles)
            {
                yield return os;
            }
        }

        /// <summary>
        /// Gets the input files required by this task.
        /// </summary>
        /// <returns>ReadOnlyCollection&lt;TaskFileInfo&gt;.</returns>
        internal override IEnumerable<TaskFileInfo> GetInputFiles()
        {
            foreach (TaskFileInfo i in inputFiles)
            {
                yield return i;
            }
        }

        /// <summary>
        /// Exclusions are kept apart from outputs so the outputs alone can be converted into the
        /// solve manager job definition.
        /// </summary>
        internal override IEnumerable<TaskFileInfo> GetOutputExclusions()
        {
            foreach (TaskFileInfo os in outputExclusions)
            {
                yield return os;
            }
        }

        internal override IEnumerable<TaskFileInfo> GetSynchronizeFiles()
        {
            foreach (TaskFileInfo os in synchronizeFiles)
            {
                yield return os;
            }
        }

        /// <summary>
        /// Outputs, exclusions and synchronised files are added as declared. Only inputs go through
        /// wildcard expansion, so one input entry may add zero or many sandbox entries.
        /// </summary>
        protected override void DoProcessForSandbox()
        {
            // Items are appended and never cleared, so running this again would duplicate every
            // entry in the sandbox lists.
            foreach (TaskFileInfo ti in GetOutputFiles())
            {
                SandboxOutputList.Add(ti);
            }

            foreach (TaskFileInfo ti in GetOutputExclusions())
            {
                SandboxOutputExclusionList.Add(ti);
            }

            foreach (TaskFileInfo tfi in GetInputFiles())
            {
                // An input whose wildcard matches nothing adds no sandbox entry. The job then runs
                // without that input and no error is raised here.
                foreach (TaskFileInfo ti in tfi.ExpandWildCards())
                {
                    SandboxInputList.Add(ti);
                }
            }

            foreach (TaskFileInfo os in GetSynchronizeFiles())
            {
                SandboxSynchronizeList.Add(os);
            }
        }
    }
}
