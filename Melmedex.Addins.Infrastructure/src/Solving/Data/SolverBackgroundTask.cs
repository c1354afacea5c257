namespace Melmedex.Addins.Infrastructure.Solving.Data
{
    using System;
    using System.Diagnostics;
    using System.Diagnostics.CodeAnalysis;
    using System.Globalization;
    using System.Security.Permissions;
    using Melmedex.Addins.Infrastructure.Interfaces;
    using Melmedex.Addins.Infrastructure.Providers.Objects.Interfaces;
    using Melmedex.Addins.Infrastructure.Solving.Inquiring;
    using Melmedex.Addins.Infrastructure.Solving.Interfaces;
    using Melmedex.Addins.Infrastructure.Solving.Sec;
    using Melmedex.Addins.Infrastructure.Solving.TaskDefinitions;
    using Melmedex.Addins.Infrastructure.Utilities;
    using Melmedex.Core.Commands;
    using Melmedex.Core.DataModel;
    using Melmedex.Core.DataModel.DataObjects;
    using Melmedex.Core.DataSpecs;
    using Melmedex.JobManager.Data;
    using Melmedex.ProjectSchematic;

    /// <summary>
    /// Defines a DataEntity that represents a task that is executed asynchronously in the
    /// background.
    /// </summary>
    [DataEntity(
        EntityName,
        Exposure = ExposureLevel.Hidden,
        Usage = SpecUsage.Internal)]

    [DataEntityMethod("Reconnect", typeof(Commands.SolverTaskReconnectCommand))]
    [DataEntityMethod("Stop", typeof(Commands.SolverTaskStopCommand))]
    [DataEntityMethod("Abandon", typeof(Commands.SolverTaskAbandonCommand))]

    public class SolverBackgroundTask : SolverTask
    {
        /// <summary>
        /// Defines the name used to instantiate this entity in the Design Point data model.
        /// This string should not be changed as it is used as a communication method between
        /// processes.
        /// </summary>
        public const string EntityName = "SolverBackgroundTask";

        /// <summary>
        /// Defines the name of the standalone query that will query the task status when the solver
        /// process is running out of process from the AEKS.
        /// </summary>
        private const string StatusQueryName = "Infrastructure.SolverBackgroundTaskGetStatus";

        /// <summary>
        /// The native process object representing the solver process.
        /// </summary>
        private Process process;

        /// <summary>
        /// A reference to the process.Exited handler.
        /// </summary>
        private EventHandler processExitedHandler;

        /// <summary>
        /// A reference to the process.Disposed handler.
        /// </summary>
        private EventHandler processDisposedHandler;

        /// <summary>
        /// A reference to the process output data received handler.
        /// </summary>
        private DataReceivedEventHandler processOutputRecievedHandler;

        /// <summary>
        /// A reference to the process error data received handler.
        /// </summary>
        private DataReceivedEventHandler processErrorRecievedHandler;

        /// <summary>
        /// Flag to track when <see cref="Dispose(bool)"/> was called.
        /// </summary>
        private bool disposed;

        /// <summary>
        /// The name of the query that will query the task status when the solver is running out of
        /// process with the AEKS.
        /// </summary>
        private string statusQueryName = StatusQueryName;

        /// <summary>
        /// Initializes a new instance of the SolverBackgroundProcessTask entity.
        /// Designed for DesignSite model loading, this constructor should not be called by
        /// users.  Use the other constructors instead.
        /// </summary>
        /// <param name="container">The entity's parent container.</param>
        public SolverBackgroundTask(DataObjectContainer container) : base(container)
        {
        }

        /// <summary>
        /// Initializes a new instance of the SolverBackgroundProcessTask entity.
        /// </summary>
        /// <param name="name">The name of the object.</param>
        /// <param name="container">The container that will own this object.</param>
        public SolverBackgroundTask(string name, DataObjectContainer container) : base(name, container)
        {
        }

        /// <summary>
        /// Initializes a new instance of the SolverBackgroundProcessTask class.
        /// </summary>
        /// <param name="name">The unique name to refer to this DataEntity.</param>
        /// <param name="solution">The solution that contains this solve.</param>
        /// <param name="sandboxHook">The sandboxing hook for a solver task.</param>
        public SolverBackgroundTask(string name, ISolvableDataObject solution, ISandboxHookDataObject sandboxHook)
            : base(name, solution, sandboxHook, false)
        {
        }

        /// <summary>
        /// Initializes a new instance of the SolverBackgroundProcessTask class.
        /// </summary>
        /// <param name="name">The unique name to refer to this DataEntity.</param>
        /// <param name="solution">The solution that contains this solve.</param>
        /// <param name="sandboxHook">The sandboxing hook for a solver task.</param>
        /// <param name="useSec">Flag to indicate whether execution control should be used.</param>
        public SolverBackgroundTask(string name, ISolvableDataObject solution, ISandboxHookDataObject sandboxHook, bool useSec)
            : base(name, solution, sandboxHook, useSec)
        {
        }

        /// <summary> 
        /// Initializes a new instance of the SolverBackgroundProcessTask class.
        /// </summary>
        /// <param name="name">The unique name to refer to this DataEntity.</param>
        /// <param name="solution">The solution that contains this solve.</param>
        public SolverBackgroundTask(string name, ISolvableDataObject solution)
            : base(name, solution, false)
        {
        }

        /// <summary> 
        /// Initializes a new instance of the SolverBackgroundProcessTask class.
        /// </summary>
        /// <param name="name">The unique name to refer to this DataEntity.</param>
        /// <param name="solution">The solution that contains this solve.</param>
        /// <param name="useSec">Flag to indicate whether execution control should be used.</param>
        public SolverBackgroundTask(string name, ISolvableDataObject solution, bool useSec)
            : base(name, solution, useSec)
        {
        }

        /// <summary> 
        /// Initializes a new instance of the SolverBackgroundProcessTask class.
        /// </summary>
        /// <param name="name">The unique name to refer to this DataEntity.</param>
        /// <param name="container">The container that will own this object.</param>
        /// <param name="solution">The solution that contains this solve.</param>
        /// <param name="useSec">Flag to indicate whether execution control should be used.</param>
        public SolverBackgroundTask(string name, DataObjectContainer container, ISolvableDataObject solution, bool useSec)
            : base(name, container, solution, useSec)
        {
        }

        /// <summary> 
        /// Initializes a new instance of the SolverBackgroundProcessTask class.
        /// </summary>
        /// <param name="name">The unique name to refer to this DataEntity.</param>
        /// <param name="container">The container that will own this object.</param>
        /// <param name="solution">The solution that contains this solve.</param>
        /// <param name="sandboxHook">The sandboxing hook for a solver task.</param>
        /// <param name="useSec">Flag to indicate whether execution control should be used.</param>
        public SolverBackgroundTask(string name, DataObjectContainer container, ISolvableDataObject solution, ISandboxHookDataObject sandboxHook, bool useSec)
            : base(name, container, solution, sandboxHook, useSec)
        {
        }

        /// <summary>
        /// Initializes a new instance of the SolverTask class.
        /// </summary>
        /// <param name="name">The unique name to refer to this DataEntity.</param>
        /// <param name="container">The container that will own this object.</param>
        /// <param name="solution">The solution that contains this solve.</param>
        /// <param name="sandboxHook">The sandboxing hook for a solver task.</param>
        /// <param name="inquireJobSandboxAccessor">The inquire job sandbox accessor.</param>
        /// <param name="useSec">Flag to indicate whether execution control should be used.</param>
        internal SolverBackgroundTask(string name, DataObjectContainer container, ISolvableDataObject solution, ISandboxHookDataObject sandboxHook, ICopyInProgressFilesToWorkingDirectory inquireJobSandboxAccessor, bool useSec)
            : base(name, container, solution, sandboxHook, inquireJobSandboxAccessor, useSec)
        {
        }

        /// <summary>
        /// Gets or sets the name of the query to call to get the task status when the solver process
        /// is running out of process with the AEKS.
        /// </summary>
        [Spec(Access = SpecAccess.ReadWrite)]
        public string StandaloneStatusQuery
        {
            // Any string is accepted; a null or wrong name only shows up when the status query is
            // looked up by name.
            get { return statusQueryName; }
            set { statusQueryName = value; }
        }

        /// <summary>
        /// Gets the solver task's exit code after the solver task has exited.
        /// </summary>
        /// <exception cref="InvalidOperationException">An exception if thrown if we try to access
        /// ExitCode before the process has exited.</exception>
        public override int SolverExitCode
        {
            // Process.ExitCode throws InvalidOperationException while the process is still
            // running, so read this only after IsTaskRunning returns false.
            [PermissionSet(SecurityAction.Demand, Name = "FullTrust")]
            get
            {
                // A null process means the solver never started or had already exited before
                // ResumeTaskId, and then 0 is reported.
                if (process != null)
                {
                    return process.ExitCode;
                }

                return 0;
            }
        }

        /// <summary>
        /// Gets a value indicating whether or not this is a certain async solver task.
        /// </summary>
        public override bool IsAsyncSolverTask
        {
            // Always true, unlike the multimode foreground task, which is asynchronous only after
            // it switches to background.
            get { return true; }
        }

        /// <summary>
        /// Gets a value indicating whether or not the solver task should break from its wait loop when the
        /// compute has sent a "Complete" command to the solver.
        /// </summary>
        protected override bool WaitAfterStartTask
        {
            // False lets StartTask return as soon as the process is spawned, with no blocking on
            // the "Complete" command.
            get { return false; } 
        }

        /// <summary>
        /// Gets the update state object to return when using the IUpdatable interface.
        /// </summary>
        protected override UpdateState UpdateStateObject
        {
            // A background state is returned whatever the process state, so completion is learned
            // through the inquire proxy.
            get { return CreateBackgroundUpdateState(); } 
        }

        /// <summary>
        /// Create the inquire proxy for background tasks - used to get a notification when
        /// a background solver task has finished.
        /// </summary>
        /// <returns>An IInquireProxy object.</returns>
        protected override IInquireProxy CreateInquireProxy()
        {
            // The proxy takes the current process, which is null before StartTask or after a
            // failed ResumeTaskId; call this after one of them.
            return new BackgroundInquireProxy(process);
        }

        /// <summary>
        /// Cleans up this DataEntity and all of its child DataEntities.
        /// </summary>
        /// <param name="disposing">A flag to indicate we are explicitly disposing this
        /// DataObject.</param>
        // We don't want to implement finalizers in this class, as this causes an extra garbage collector iteration
        // for every object this addin creates.
        [SuppressMessage("Microsoft.Usage", "CA1816:CallGCSuppressFinalizeCorrectly", Justification = "It's intentionally omitted here; the declaring class should be sealed.")]
        protected override void Dispose(bool disposing)
        {
            // Listeners are removed only on explicit disposal, because the finalizer path must not
            // touch other managed objects.
            if (disposing)
            {
                // The guard keeps a second Dispose(true) from calling CleanUpListeners again.
                if (!disposed)
                {
                    CleanUpListeners();
                }
            }

            // Set on both paths so that a later explicit Dispose does no cleanup after a
            // finalizer-driven one.
            disposed = true;
            base.Dispose(disposing);
        }

        /// <summary>
        /// Put any work that needs to be done when the task is being reconnected.
        /// </summary>
        protected override void ReconnectTask()
        {
            // Handlers are dropped before reconnect; ResumeTaskId later calls SetupProcess to
            // attach new ones, so none are added twice.
            CleanUpListeners();
        }

        /// <summary>
        /// Put any work that needs to be done when the task is being abandoned.
        /// </summary>
        protected override void AbandonTask()
        {
            // The process is not killed here; only this object's handlers are detached, so the
            // solver may keep running.
            CleanUpListeners();
        }

        /// <summary>
        /// Kill the process.
        /// </summary>
        /// <param name="activeWorkingDirectory">The active working directory for compute from which to read any needed information.</param>
        protected override void AbortTask(IOwnWorkingDirectory activeWorkingDirectory)
        {
            // Waits for the whole process tree to exit, which is why WaitForAbortToComplete can be
            // empty.
            KillProcess(true);
        }

        /// <summary>
        /// Kill the process as part of an abandon task operation.
        /// </summary>
        protected override void AbortTaskForAbandon()
        {
            // Abandon does not wait for exit, and a process that has already exited makes the kill
            // throw.
            try
            {
                KillProcess(false);
            }
            catch (Exception)
            {
                // if the process has already exited, will get an operation can't be completed
                // exception here, so just eat it
            }
        }

        /// <summary>
        /// Interrupting does nothing for a background task.
        /// </summary>
        /// <param name="activeWorkingDirectory">The active working directory for compute from which to read any needed information.</param>
        [PermissionSet(SecurityAction.Demand, Name = "FullTrust")]
        protected override void InterruptTask(IOwnWorkingDirectory activeWorkingDirectory)
        {
        }

        /// <summary>
        /// Wait for interrupt to complete. Don't just sit there... watch for process to exit.
        /// </summary>
        [PermissionSet(SecurityAction.Demand, Name = "FullTrust")]
        protected override void WaitForInterruptToComplete()
        {
            // No process was started or found on resume, so there is nothing to wait for.
            if (process == null)
            {
                return;
            }

            // Waits for the child processes too, not only the root one, because the solver may run
            // its work in children.
            GeneralUtilities.WaitForProcessTreeToExit(process);
        }

        /// <summary>
        /// Wait for interrupt to complete. Don't just sit there... watch for process to exit.
        /// </summary>
        protected override void WaitForAbortToComplete()
        {
            // We don't need to wait for this to complete unless we are running in Abandon or Interrupt 
        }

        /// <summary>
        /// Spawn the process for the solver.
        /// </summary>
        /// <param name="startObject">Object that provides instructions about how to start the solver task.</param>
        /// <param name="startTag">The task start tag for the task.</param>
        /// <param name="componentSolveSettingsEntity">The component solve settings object that will define how to start the directly executable task.</param>
        /// <param name="taskDefinition">The task definition for the solver task.</param>
        /// <param name="secInputWriter">The SEC input file writer, or null if not using execution control.</param>
        /// <param name="solverTaskSecInformation">The SEC Information, or null if not using execution control.</param>
        [PermissionSet(SecurityAction.Demand, Name = "FullTrust")]
        protected override void StartTask(ICanStartSolverTask startObject, SolverTaskObjects.SolverTaskStartTag startTag, ISolutionSettingsEntityProvider componentSolveSettingsEntity, TaskDefinitionBase taskDefinition, AddinSecInputWriter secInputWriter, SolverTaskSecInformation solverTaskSecInformation)
        {
            // The "as" cast and the type check below must agree; the check runs first, so the cast
            // result is never used while null.
            ICanStartSolverBackgroundTask canStartSolverBackgroundTask = startObject as ICanStartSolverBackgroundTask;
            if (!(startObject is ICanStartSolverBackgroundTask))
            {
                // Background tasks need CreateProcessStartInfo, which only this interface
                // supplies.
                throw new ArgumentException("A start object that implements ICanStartSolverBackgroundTask is required for a SolverBackgroundTask");
            }

            // startTag is checked after startObject, so a bad start object is reported first when
            // both are wrong.
            if (startTag == null)
            {
                throw new ArgumentNullException("startTag");
            }

            // Settings go to the start object so that it builds the command line; this class only
            // adjusts redirection and directory.
            ProcessStartInfo startInfo = canStartSolverBackgroundTask.CreateProcessStartInfo(this, startTag, componentSolveSettingsEntity);
            if (startInfo == null)
            {
                // A null start info would make Process.Start throw ArgumentNullException with less
                // context, so fail here with a clear message.
                throw new InvalidOperationException("SolverBackgroundTask requires that a non-null ProcessStartInfo be returned from ICanStartSolverBackgroundTask.CreateProcessStartInfo");
            }

            // When execution control is on, the start info is replaced by a wrapped one; the
            // redirection below applies to that wrapper.
            if (UseSolverExecutionController)
            {
                // solverTaskSecInformation is dereferenced here, so it must be non-null whenever
                // UseSolverExecutionController is true.
                startInfo = SecUtilities.ConvertToSecProcessStartInfo(startInfo, secInputWriter, solverTaskSecInformation.SecInteractionSettings);
            }

            // Set after any SEC conversion so the wrapper cannot override it;
            // ValidateTaskDefinition ensures it matches this task's directory.
            startInfo.WorkingDirectory = taskDefinition.Owner.WorkingDirectory;
            
            // Need to redirect standard output and standard error in our solver task.
            if (startInfo.UseShellExecute)
            {
                // Process redirection requires UseShellExecute to be false; otherwise
                // Process.Start throws InvalidOperationException.
                startInfo.UseShellExecute = false;
            }
            
            // Both streams are always redirected, so SetupProcess always starts async reads for
            // processes launched here.
            startInfo.RedirectStandardOutput = true;
            startInfo.RedirectStandardError = true;
            // Process.Start can return null when no new process is created, and SetupProcess then
            // does nothing.
            process = Process.Start(startInfo);
            // Must run after Process.Start and before GetTaskIdToCache, which needs a non-null
            // process.
            SetupProcess();   
        }

        /// <summary>
        /// Determine if the task is currently running.
        /// </summary>
        /// <returns>true if the task is running; otherwise, false.</returns>
        [PermissionSet(SecurityAction.Demand, Name = "FullTrust")]
        protected override bool IsTaskRunning()
        {
            // A null process counts as not running, which covers a failed resume where the solver
            // had already exited.
            return process != null && !process.HasExited;
        }

        /// <summary>
        /// Validates component solve settings
        /// </summary>
        /// <param name="componentSolveSettingsEntity">The component solve settings to validate.</param>
        /// <returns>The JobRunMode to use, which may be different from what is configured on the
        /// support settings.</returns>
        protected override JobRunMode ValidateComponentSolveSettings(ISolutionSettingsEntityProvider componentSolveSettingsEntity)
        {
            // doesn't require a HandlerExecutionMode be specified, so don't fail if this is run external
            // just run foreground, since we can be running local or remote so that is our best choice here
            return JobRunMode.Foreground;
        }

        /// <summary>
        /// Validate the task definition passed in.
        /// </summary>
        /// <param name="taskDefinition">The task definition to validate.</param>
        protected override void ValidateTaskDefinition(TaskDefinitionBase taskDefinition)
        {
            // A null definition passes; otherwise the owner's directory must equal this task's,
            // because StartTask launches the solver there.
            if (taskDefinition != null && taskDefinition.Owner.WorkingDirectory != WorkingDirectory)
            {
                throw new InvalidOperationException("WorkingDirectory miss match between TaskDefinition and SolverTask.  These two must be the same");    
            }
        }

        /// <summary>
        /// Determine if the task is in a state that is valid for a reconnect operation.
        /// </summary>
        /// <returns>True if the task state is valid for reconnect; otherwise false.</returns>
        protected override bool IsTaskStateValidForReconnect()
        {
            // Always valid, since reconnect only detaches and re-attaches handlers to the process
            // found by id.
            return true;
        }

        /// <summary>
        /// Check that there were no errors with the reconnect task operation.  Windows platform is never actually reconnected
        /// so this method is not implemented.
        /// </summary>
        /// <param name="commandCancellationStatus">The cancellation status for the reconnect command that is being checked.</param>
        [PermissionSet(SecurityAction.Demand, Name = "FullTrust")]
        protected override void CheckForReconnectTaskErrors(CommandCancellationStatus commandCancellationStatus)
        {
            // Nothing is checked either way; the null test returns early only when no process was
            // found.
            if (process == null)
            {
                return;
            }
        }

        /// <summary>
        /// Resume the task from its task Id.  Implementing this method is required to deal with the
        /// scenario where compute restarted after a task has been started.
        /// </summary>
        [PermissionSet(SecurityAction.Demand, Name = "FullTrust")]
        protected override void ResumeTaskId()
        {
            // TaskId is the decimal pid written by GetTaskIdToCache; a non-numeric value throws
            // FormatException here, before the try.
            int intId = int.Parse(TaskId, CultureInfo.InvariantCulture);
            try
            {
                // ArgumentException is also thrown when the pid is not running; the pid may by
                // then belong to an unrelated process.
                process = Process.GetProcessById(intId);
            }
            catch (ArgumentException)
            {
                // The Process.GetProcessById(id) method throws an exception if the 
                // process has already exited. In this case, just let process be null and
                // we'll get the status from supporting settings.
            }

            // Safe when process is null or already exited; SetupProcess then attaches nothing.
            SetupProcess();  
        }

        /// <summary>
        /// Gets the string to be cached for the current task id, so that we can rejoin this tasks status.
        /// </summary>
        /// <returns>
        /// Return the string that will be cached as the current task id by the solver task.
        /// </returns>
        [PermissionSet(SecurityAction.Demand, Name = "FullTrust")]
        protected override string GetTaskIdToCache()
        {
            if (process == null)
            {
                // Caching an id without a process would leave ResumeTaskId nothing to parse later.
                throw new InvalidOperationException("this.process should not be null at this point.  The process failed to start or this method is being called incorrectly.");
            }

            // Concatenation formats the pid as a plain decimal string, for example 4812 becomes
            // "4812", which ResumeTaskId parses back.
            return process.Id + string.Empty;
        }

        /// <summary>
        /// Override the polling interval.
        /// </summary>
        /// <param name="addinSpecifiedPollingInterval">The polling interval specified by the addin.</param>
        /// <returns>the polling interval to use.</returns>
        protected override int OverridePollingInterval(int addinSpecifiedPollingInterval)
        {
            // 0 replaces any interval the addin asks for, in line with the hidden polling
            // settings.
            return 0;
        }

        /// <summary>
        /// Recieves the process output and writes it to the console output.
        /// </summary>
        /// <param name="sender">The sender of the event.</param>
        /// <param name="e">The event args.</param>
        private static void ProcessOutputRecieved(object sender, DataReceivedEventArgs e)
        {
            // Null Data marks end of stream, and empty lines are dropped as well, so blank solver
            // lines are not relayed.
            if (!string.IsNullOrEmpty(e.Data))
            {
                Console.Out.WriteLine(e.Data);
            }
        }

        /// <summary>
        /// Recieves the process error and writes it to the console error output.
        /// </summary>
        /// <param name="sender">The sender of the event.</param>
        /// <param name="e">The event args.</param>
        private static void ProcessErrorRecieved(object sender, DataReceivedEventArgs e)
        {
            // Same filter as stdout: the end-of-stream null and empty lines are not written.
            if (!string.IsNullOrEmpty(e.Data))
            {
                Console.Error.WriteLine(e.Data);
            }
        }
        
        /// <summary>
        /// Kills the running process, including any child processes spawned by this one.
        /// </summary>
        /// <param name="waitForExit">True indicates that compute should wait for the process to exit</param>
        [PermissionSet(SecurityAction.Demand, Name = "FullTrust")]
        private void KillProcess(bool waitForExit)
        {
            if (process != null)
            {
                GeneralUtilities.KillProcessTree(process, waitForExit);
            }
        }

        /// <summary>
        /// Set up the running process for being monitored.
        /// </summary>
        [PermissionSet(SecurityAction.Demand, Name = "FullTrust")]
        private void SetupProcess()
        {
            // Only setup the process for being monitored if it is not NULL and not already exited
            if (process != null && !process.HasExited)
            {
                // Exited is raised only when this is true, and then only if the process has not
                // exited already.
                process.EnableRaisingEvents = true;

                // Handler delegates are kept in fields so CleanUpListeners can remove exactly
                // these instances.
                processExitedHandler = ProcessExited;
                processDisposedHandler = ProcessDisposed;
                process.Exited += processExitedHandler;
                process.Disposed += processDisposedHandler;

                // Checks StartInfo rather than assuming redirection, because a process taken by id
                // has a default StartInfo with no redirection.
                if (process.StartInfo.RedirectStandardOutput)
                {
                    processOutputRecievedHandler = ProcessOutputRecieved;
                    process.OutputDataReceived += processOutputRecievedHandler;
                    // BeginOutputReadLine may be called only once per process; a second
                    // SetupProcess on the same object would throw.
                    process.BeginOutputReadLine();
                }

                // Reading stderr asynchronously as well keeps a full error pipe from blocking the
                // solver.
                if (process.StartInfo.RedirectStandardError)
                {
                    processErrorRecievedHandler = ProcessErrorRecieved;
                    process.ErrorDataReceived += processErrorRecievedHandler;
                    process.BeginErrorReadLine();
                }
            }
        }

        /// <summary>
        /// Event handler for ProcessDisposed event.
        /// </summary>
        /// <param name="sender">Who sent this event.</param>
        /// <param name="e">The event parameters.</param>
        /// <remarks>
        /// Relevant when our process has been disposed in the middle of checking the task status.
        /// </remarks>
        private void ProcessDisposed(object sender, EventArgs e)
        {  
            // Keeps the process from holding references to this task through its handlers after it
            // is disposed.
            CleanUpListeners();
        }

        /// <summary>
        /// Event handler for ProcessExited event.
        /// </summary>
        /// <param name="sender">Who sent this event.</param>
        /// <param name="e">event parameters.</param>
        private void ProcessExited(object sender, EventArgs e)
        {
            // Runs on a thread-pool thread, so it can overlap Dispose or reconnect cleanup; the
            // null checks below limit double removal.
            CleanUpListeners();  
        }

        /// <summary>
        /// Clean up all used listeners.
        /// <remarks>
        /// This will get called when the process exits or when this task object is disposed or through other methods e.g. reconnect/abandon.
        /// </remarks>
        /// </summary>
        [PermissionSet(SecurityAction.Demand, Name = "FullTrust")]
        private void CleanUpListeners()
        {
            // Null if the process never started
            if (process != null)
            {
                // Each handler field is set to null after removal so a repeated cleanup, for
                // example Exited followed by Dispose, does nothing.
                if (processExitedHandler != null)
                {
                    process.Exited -= processExitedHandler;
                    processExitedHandler = null;
                }

                if (processDisposedHandler != null)
                {
                    process.Disposed -= processDisposedHandler;
                    processDisposedHandler = null;
                }

                // Both conditions are needed: redirection without a handler means reading never
                // began, and CancelOutputRead would throw.
                if (process.StartInfo.RedirectStandardOutput && processOutputRecievedHandler != null)
                {
                    try
                    {
                        // Reads are cancelled before the handler is removed, so no line arrives at
                        // a half-removed subscription.
                        process.CancelOutputRead();
                    }
                    catch (InvalidOperationException)
                    {
                        // Eat Invalid operation exception.  This happens when the process called kill/exited before we
                        // could call CancelOutputRead
                    }

                    process.OutputDataReceived -= processOutputRecievedHandler;
                    processOutputRecievedHandler = null;
                }

                // Mirrors the stdout case for the error stream.
                if (process.StartInfo.RedirectStandardError && processErrorRecievedHandler != null)
                {
                    try
                    {
                        process.CancelErrorRead();
                    }
                    catch (InvalidOperationException)
                    {
                        // Eat Invalid operation exception.  This happens when the process called kill/exited before we
                        // could call CancelErrorRead
                    }

                    process.ErrorDataReceived -= processErrorRecievedHandler;
                    processErrorRecievedHandler = null;
                }
            }
        }
    }
}
