/*
 * Runs a solver task as a remote solve manager job and reports it as asynchronous, so the update
 * goes on while the job runs. StartTask submits the job and keeps the returned token.
 * GetTaskIdToCache hands out the token id as the task id, and ResumeTaskId rebuilds the token from
 * TaskId. Running, reconnect and wait checks all go through GetStatus, which turns a job the
 * manager does not know into Unknown and so into complete. Interrupt and abort requests go to the
 * RSM client by TaskId, not through the token.
 */
namespace Melmedex.Addins.Infrastructure.Solving.Data
{
    using System;
    using Melmedex.Addins.Infrastructure.Interfaces;
    using Melmedex.Addins.Infrastructure.Providers.Objects.Interfaces;
    using Melmedex.Addins.Infrastructure.Solving.Inquiring;
    using Melmedex.Addins.Infrastructure.Solving.Interfaces;
    using Melmedex.Addins.Infrastructure.Solving.Rsm;
    using Melmedex.Addins.Infrastructure.Solving.Sec;
    using Melmedex.Addins.Infrastructure.Solving.TaskDefinitions;
    using Melmedex.Addins.Infrastructure.Solving.Xml;
    using Melmedex.Core.Commands;
    using Melmedex.Core.DataModel;
    using Melmedex.Core.DataModel.DataObjects;
    using Melmedex.Core.DataSpecs;
    using Melmedex.JobManager;
    using Melmedex.JobManager.Data;
    using Melmedex.ProjectSchematic;

    /// <summary>
    /// A solve submitted as a job to the remote solve manager: the task definition gives the job's
    /// files, the start object's commands XML what the job runs. The task id is the job token.
    /// </summary>
    [DataEntity(
        EntityName,
        Exposure = ExposureLevel.Hidden,
        Usage = SpecUsage.Internal)]
    [DataEntityMethod("Reconnect", typeof(Commands.SolverTaskReconnectCommand))]
    [DataEntityMethod("Stop", typeof(Commands.SolverTaskStopCommand))]
    [DataEntityMethod("Abandon", typeof(Commands.SolverTaskAbandonCommand))]
    [DataEntityMethod("Resume", typeof(Commands.SolverRsmTaskResumeCommand))]
    public class SolverRsmTask : SolverTask
    {
        public const string EntityName = "SolverRsmTask";

        private const string StatusQueryName = "Infrastructure.SolverRsmTaskGetStatus";

        private const string ResumeCommandName = "Infrastructure.SolverRsmTaskResume";

        /// <summary>
        /// One client per task object, used to abort and interrupt by TaskId.
        /// </summary>
        private readonly RsmClientProvider rsmClientProvider = new RsmClientProvider();

        /// <summary>
        /// Null until StartTask submits the job or ResumeTaskId parses it from TaskId.
        /// IsTaskRunning, ReconnectTask and IsTaskStateValidForReconnect treat null as meaning
        /// there is no job.
        /// </summary>
        private JobToken jobToken;

        /// <summary>
        /// These start as the default query and command names; the read-write specs below can
        /// replace them for each task.
        /// </summary>
        private string statusQueryName = StatusQueryName;

        private string resumeCommandName = ResumeCommandName;

        public SolverRsmTask(DataObjectContainer container) : base(container)
        {
        }

        public SolverRsmTask(string name, DataObjectContainer container) : base(name, container)
        {
        }

        public SolverRsmTask(string name, ISolvableDataObject solution)
            : base(name, solution, false)
        {
        }

        public SolverRsmTask(string name, ISolvableDataObject solution, bool useSec)
            : base(name, solution, useSec)
        {
        }

        public SolverRsmTask(string name, ISolvableDataObject solution, ISandboxHookDataObject sandboxHook)
            : base(name, solution, sandboxHook, false)
        {
        }

        public SolverRsmTask(string name, ISolvableDataObject solution, ISandboxHookDataObject sandboxHook, bool useSec)
            : base(name, solution, sandboxHook, useSec)
        {
        }

        public SolverRsmTask(string name, DataObjectContainer container, ISolvableDataObject solution, bool useSec)
            : base(name, container, solution, useSec)
        {
        }

        [Spec(Access = SpecAccess.ReadWrite)]
        public string StandaloneStatusQuery
        {
            get { return statusQueryName; }
            set { statusQueryName = value; }
        }

        [Spec(Access = SpecAccess.ReadWrite)]
        public string StandaloneResumeCommand
        {
            get { return resumeCommandName; }
            set { resumeCommandName = value; }
        }

        /// <summary>
        /// The remote solve manager gives no exit code; a job that failed shows in its files.
        /// </summary>
        public override int SolverExitCode
        {
            // Always 0, so a failure has to be seen in the job status, as
            // CheckForReconnectTaskErrors does with Failed, or in the job's files.
            get { return 0; }
        }

        /// <summary>
        /// The job runs on while the update goes on; its status query tells when it is over.
        /// </summary>
        public override bool IsAsyncSolverTask
        {
            get { return true; }
        }

        protected override bool WaitAfterStartTask
        {
            // Goes with IsAsyncSolverTask being true: once StartTask has submitted the job, there
            // is nothing local to wait for.
            get { return false; }
        }

        protected override UpdateState UpdateStateObject
        {
            get { return CreateBackgroundUpdateState(); }
        }

        /// <summary>
        /// A job is over once it finished, failed or was cancelled, or when its status is unknown.
        /// </summary>
        public static bool IsCompleteStatus(JobStatus jobStatus)
        {
            // Only Queued and Running count as not over. Failed, Unknown and every other status
            // count as complete, which lets the wait loops end when a job is lost.
            return jobStatus != JobStatus.Queued && jobStatus != JobStatus.Running;
        }

        protected override IInquireProxy CreateInquireProxy()
        {
            return new RsmInquireProxy(jobToken);
        }

        protected override void ReconnectTask()
        {
            if (jobToken != null)
            {
                // Asks the job manager to bring back all of the job's files; with no token there
                // is no job to reconnect to.
                JobManager.Instance.ReconnectJob(jobToken.Id, DownloadOption.AllFiles);
            }
        }

        protected override void AbandonTask()
        {
        }

        protected override void AbortTask(IOwnWorkingDirectory activeWorkingDirectory)
        {
            rsmClientProvider.AbortJob(TaskId);
        }

        protected override void AbortTaskForAbandon()
        {
            try
            {
                rsmClientProvider.AbortJob(TaskId);
            }
            catch (Exception)
            {
                // The files of an abandoned job are deleted anyway.
            }
        }

        protected override void InterruptTask(IOwnWorkingDirectory activeWorkingDirectory)
        {
            rsmClientProvider.InterruptJob(TaskId);
        }

        /// <summary>
        /// Interrupt and abort are both waited on by polling the status until the job leaves Queued
        /// and Running.
        /// </summary>
        protected override void WaitForInterruptToComplete()
        {
            WaitForJobToComplete();
        }

        protected override void WaitForAbortToComplete()
        {
            WaitForJobToComplete();
        }

        protected override void StartTask(ICanStartSolverTask startObject, SolverTaskObjects.SolverTaskStartTag startTag, ISolutionSettingsEntityProvider componentSolveSettingsEntity, TaskDefinitionBase taskDefinition, AddinSecInputWriter secInputWriter, SolverTaskSecInformation solverTaskSecInformation)
        {
            var canStartSolverRsmTask = startObject as ICanStartSolverRsmTask;
            if (canStartSolverRsmTask == null)
            {
                // Only a start object that implements ICanStartSolverRsmTask can give the commands
                // XML, so any other start object is refused before anything is submitted.
                throw new ArgumentException("A start object that implements ICanStartSolverRsmTask is required for a SolverRsmTask");
            }

            if (taskDefinition == null)
            {
                throw new ArgumentNullException("taskDefinition");
            }

            CommandsXmlFileWrapper commandsXmlFile = canStartSolverRsmTask.CreateCommandsXmlFile(this, startTag, componentSolveSettingsEntity);
            if (commandsXmlFile == null)
            {
                throw new InvalidOperationException("SolverRsmTask requires that a non-null commands XML file be returned from ICanStartSolverRsmTask.CreateCommandsXmlFile");
            }

            // Submitting comes last, so a failed check above leaves no job behind. The returned
            // token is what later status, reconnect and caching calls use.
            jobToken = JobManager.Instance.SubmitJob(taskDefinition.ConvertToRsmCompatibleJobDefinition(), commandsXmlFile.WrappedCommandsXmlFile);
        }

        protected override bool IsTaskRunning()
        {
            // With no token nothing counts as running, and a lost job, read as Unknown, stops
            // counting as running too.
            return jobToken != null && !IsCompleteStatus(GetStatus());
        }

        protected override JobRunMode ValidateComponentSolveSettings(ISolutionSettingsEntityProvider componentSolveSettingsEntity)
        {
            // The component's run mode settings are not read; this task always runs as RSM.
            return JobRunMode.RSM;
        }

        protected override void ValidateTaskDefinition(TaskDefinitionBase taskDefinition)
        {
            if (taskDefinition == null)
            {
                throw new InvalidOperationException("A SolverRsmTask needs a task definition to know the files of its job");
            }
        }

        protected override bool IsTaskStateValidForReconnect()
        {
            return jobToken != null;
        }

        protected override void CheckForReconnectTaskErrors(CommandCancellationStatus commandCancellationStatus)
        {
            // Only a reconnect whose cancellation status is Normal checks the job; with any other
            // status, a Failed job raises nothing here.
            if (commandCancellationStatus == CommandCancellationStatus.Normal && GetStatus() == JobStatus.Failed)
            {
                throw new UserReadableFailureException("The remote job " + TaskId + " failed.");
            }
        }

        protected override void ResumeTaskId()
        {
            string clusterConfiguration;
            bool isClusterConfigurationAvailable;
            // The cluster configuration outputs are not used; only the token is kept.
            JobToken.TryParse(TaskId, out jobToken, out clusterConfiguration, out isClusterConfigurationAvailable);
        }

        protected override string GetTaskIdToCache()
        {
            if (jobToken == null)
            {
                // Asking before the job is submitted throws, since there is no job id to cache
                // yet.
                throw new InvalidOperationException("The job was not submitted.");
            }

            return jobToken.Id;
        }

        private JobStatus GetStatus()
        {
            // An InvalidJobException, raised for a job the manager does not know, becomes Unknown
            // instead of propagating, and IsCompleteStatus treats Unknown as over.
            try
            {
                return JobManager.Instance.GetMonitoredStatus(jobToken);
            }
            catch (InvalidJobException)
            {
                return JobStatus.Unknown;
            }
        }

        private void WaitForJobToComplete()
        {
            // Polls every 100 ms and returns only once IsTaskRunning is false, that is, once there
            // is no token or the status is past Queued and Running.
            while (IsTaskRunning())
            {
                System.Threading.Thread.Sleep(100);
            }
        }
    }
}
