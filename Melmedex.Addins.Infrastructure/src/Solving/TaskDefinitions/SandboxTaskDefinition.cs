using Melmedex.Addins.Infrastructure.Interfaces;
using Melmedex.Addins.Infrastructure.Solving.Rsm;
using Melmedex.Addins.Infrastructure.Solving.Sandboxing.TaskFiles;
using Melmedex.Addins.Infrastructure.Utilities;
using Melmedex.JobManager;
using Melmedex.Utilities;
using System;
using System.Collections.Generic;

namespace Melmedex.Addins.Infrastructure.Solving.TaskDefinitions
{
    /// <summary>
    /// This class represents a task whose working direcory has been made the
    /// <see cref="Sandbox"/>. It can therefore not be used with any other
    /// <see cref="ProcessTaskDefinition"/> than the one it was copied from, i.e. its sandbox.
    /// </summary>
    public class SandboxTaskDefinition : TaskDefinitionBase
    {
        /// <summary>
        /// The file lists reported by this definition are delegated to this instance. Changes to
        /// the original after construction are therefore seen by GetInputFiles, GetOutputFiles and
        /// GetOutputExclusions.
        /// </summary>
        private readonly TaskDefinitionBase originalTaskDefinition;

        /// <summary>
        /// Constructs an instance of a <see cref="SandboxTaskDefinition"/>.
        /// </summary>
        /// <param name="sandbox">
        /// The sandbox in which files to be used in the definition is placed optionally during the
        /// sandboxing process.
        /// </param> 
        /// <param name="originalTaskDefinition">
        /// A <see cref="TaskDefinition"/> representing the definition of the task when files are
        /// not sandboxed.
        /// </param>
        /// <param name="sandboxInputFiles">
        /// A <see cref="IEnumerable{T}"/> of <see cref="TaskFileInfo"/> containing what the
        /// original <see cref="TaskDefinition"/> was defined to have as inputs and that the
        /// sandboxing process has determined these files should occur as after the sandboxing.
        /// </param> 
        internal SandboxTaskDefinition(
            IOwnWorkingDirectory sandbox,
            TaskDefinitionBase originalTaskDefinition,
            IEnumerable<TaskFileInfo> sandboxInputFiles)
            : base(sandbox, originalTaskDefinition)
        {
            // These checks run only after the base constructor has already received the same two
            // arguments, so a null may fail there first.
            if (sandbox == null)
            {
                throw new ArgumentNullException(nameof(sandbox));
            }

            if (originalTaskDefinition == null)
            {
                throw new ArgumentNullException(nameof(originalTaskDefinition));
            }

            this.originalTaskDefinition = originalTaskDefinition;

            // sandboxInputFiles is enumerated without a null check, so a null sequence throws here
            // rather than being treated as empty.
            foreach (TaskFileInfo input in sandboxInputFiles)
            {
                SandboxInputList.Add(input);
            }

            // Outputs, output exclusions and synchronize files are copied from the original's
            // sandbox lists. Only the inputs come from the caller.
            foreach (TaskFileInfo output in originalTaskDefinition.GetSandboxOutputTaskFiles())
            {
                SandboxOutputList.Add(output);
            }

            foreach (TaskFileInfo outputExclusion in
                originalTaskDefinition.GetSandboxOutputExclusionTaskFiles())
            {
                SandboxOutputExclusionList.Add(outputExclusion);
            }

            foreach (TaskFileInfo synchronizeFile in
                originalTaskDefinition.GetSandboxSynchronizeTaskFiles())
            {
                SandboxSynchronizeList.Add(synchronizeFile);
            }

            // Processing runs last, after all four sandbox lists have been filled, because it
            // works on their contents.
            ProcessForSandbox();
        }

        /// <inheritdoc/>
        internal override JobDefinition ConvertToRsmCompatibleJobDefinition()
        {
            // Entries that stand for all files are dropped from the job inputs, so the job lists
            // only individual files.
            IEnumerable<JobFileInfo> jobInputFiles =
                RsmUtilities.ConvertTaskInfoListToJobInfoList(FunctionalOperations.Filter<TaskFileInfo>(
                    TaskFileInfo.IsNotAnAllFilesTask, GetInputFiles()));

            // Only exclusions that are single files are passed on. Other kinds of exclusion are
            // left out of the job definition.
            IEnumerable<TaskFileInfo> jobOutputExclusions =
                FunctionalOperations.Filter<TaskFileInfo>(
                    TaskFileInfo.IsTaskFileInfoAFile, GetOutputExclusions());

            // The file exclusions are appended to the job outputs, after the regular outputs that
            // remain once all-files entries are filtered out.
            IEnumerable<JobFileInfo> jobOutputFiles =
                ListOperations.Concatenate<JobFileInfo>(new IEnumerable<JobFileInfo>[]
                {
                    RsmUtilities.ConvertTaskInfoListToJobInfoList(FunctionalOperations.Filter<TaskFileInfo>(
                        TaskFileInfo.IsNotAnAllFilesTask, GetOutputFiles())),
                    RsmUtilities.ConvertTaskInfoListToJobInfoList(jobOutputExclusions)
                });

            // When the original has no job type, the file name stays empty instead of becoming
            // "Job.xml". For example, a job type of "Solve" gives "SolveJob.xml".
            string jobDefinitionFileName = string.Empty;
            if (!string.IsNullOrEmpty(originalTaskDefinition.JobType))
            {
                jobDefinitionFileName = originalTaskDefinition.JobType + "Job.xml";
            }

            // The job runs in this sandbox's working directory but takes its task name and job
            // type from the original definition.
            JobDefinition rsmJobDefinition = new JobDefinition(
                    jobInputFiles,
                    jobOutputFiles,
                    Owner.WorkingDirectory,
                    originalTaskDefinition.TaskName,
                    originalTaskDefinition.JobType,
                    jobDefinitionFileName,
                    DownloadOption.AllFiles,
                    true,
                    true);
            return rsmJobDefinition;
        }

        internal override IEnumerable<TaskFileInfo> GetOutputFiles()
        {
            return originalTaskDefinition.GetOutputFiles();
        }

        internal override IEnumerable<TaskFileInfo> GetInputFiles()
        {
            return originalTaskDefinition.GetInputFiles();
        }

        internal override IEnumerable<TaskFileInfo> GetOutputExclusions()
        {
            return originalTaskDefinition.GetOutputExclusions();
        }

        internal override IEnumerable<TaskFileInfo> GetSynchronizeFiles()
        {
            // An empty list is returned rather than the original's synchronize files. The
            // original's sandbox synchronize files were already copied into SandboxSynchronizeList
            // at construction.
            return new List<TaskFileInfo>();
        }

        protected override void DoProcessForSandbox()
        {
            // Nothing is necessary
        }
    }
}
