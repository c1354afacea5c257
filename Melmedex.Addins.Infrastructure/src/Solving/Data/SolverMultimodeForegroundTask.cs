namespace Melmedex.Addins.Infrastructure.Solving.Data
{
    using System.Diagnostics.CodeAnalysis;
    using System.Security.Permissions;
    using Melmedex.Addins.Infrastructure.Interfaces;
    using Melmedex.Addins.Infrastructure.Solving.Inquiring;
    using Melmedex.Addins.Infrastructure.Solving.Interfaces;
    using Melmedex.Core.DataModel;
    using Melmedex.Core.DataModel.DataObjects;
    using Melmedex.Core.DataSpecs;
    using Melmedex.ProjectSchematic;

    /// <summary>
    /// Defines a DataEntity that represents an foreground task where a solver task that will be updated
    /// in all the compute contexts and in multiple scenarios.
    /// </summary>
    [DataEntity(
        EntityName,
        Exposure = ExposureLevel.Hidden,
        Usage = SpecUsage.Internal)]
    public class SolverMultimodeForegroundTask : SolverForegroundTask
    {
        /// <summary>
        /// Defines the name used to instantiate this entity in the Design Point data model.
        /// This string should not be changed as it is used as a communication method between
        /// processes.
        /// </summary>
        public const string EntityName = "SolverMultiModeForegroundTask";

        /// <summary>
        /// Defines the name of the standalone query that will query the task status when the solver
        /// process is running out of process from the AEKS.
        /// </summary>
        private const string StatusQueryName = "Infrastructure.SolverBackgroundTaskGetStatus";

        /// <summary>
        /// A flag to know if the solver task is still in foreground mode.
        /// </summary>
        private bool isInForegroundMode = true;

        /// <summary>
        /// Initializes a new instance of the SolverMultimodeForegroundTask entity.
        /// </summary>
        /// <param name="container">The entity's parent container.</param>
        public SolverMultimodeForegroundTask(DataObjectContainer container) : base(container)
        {
        }

        /// <summary>
        /// Initializes a new instance of the SolverMultimodeForegroundTask entity.
        /// </summary>
        /// <param name="name">The name of the object.</param>
        /// <param name="container">The container that will own this object.</param>
        public SolverMultimodeForegroundTask(string name, DataObjectContainer container) : base(name, container)
        {
        }

        /// <summary> 
        /// Initializes a new instance of the SolverMultimodeForegroundTask class.
        /// </summary>
        /// <param name="name">The unique name to refer to this DataEntity.</param>
        /// <param name="solution">The solution that contains this solve.</param>
        [PermissionSet(SecurityAction.Demand, Name = "FullTrust")]
        public SolverMultimodeForegroundTask(string name, ISolvableDataObject solution) 
            : base(name, solution)
        {
            // The field initializer already sets true; each constructor sets it again explicitly.
            isInForegroundMode = true;
        }

        /// <summary> 
        /// Initializes a new instance of the SolverMultimodeForegroundTask class.
        /// </summary>
        /// <param name="name">The unique name to refer to this DataEntity.</param>
        /// <param name="solution">The solution that contains this solve.</param>
        /// <param name="useSec">Flag to indicate whether execution control should be used.</param>
        [PermissionSet(SecurityAction.Demand, Name = "FullTrust")]
        public SolverMultimodeForegroundTask(string name, ISolvableDataObject solution, bool useSec)
            : base(name, solution, useSec)
        {
            isInForegroundMode = true;
        }

        /// <summary>
        /// Initializes a new instance of the SolverMultimodeForegroundTask class.
        /// </summary>
        /// <param name="name">The unique name to refer to this DataEntity.</param>
        /// <param name="solution">The solution that contains this solve.</param>
        /// <param name="sandboxHook">The sandboxing hook for a solver task.</param>
        [PermissionSet(SecurityAction.Demand, Name = "FullTrust")]
        public SolverMultimodeForegroundTask(string name, ISolvableDataObject solution, ISandboxHookDataObject sandboxHook)
            : base(name, solution, sandboxHook)
        {
            isInForegroundMode = true;
        }
        
        /// <summary>
        /// Initializes a new instance of the SolverMultimodeForegroundTask class.
        /// </summary>
        /// <param name="name">The unique name to refer to this DataEntity.</param>
        /// <param name="solution">The solution that contains this solve.</param>
        /// <param name="sandboxHook">The sandboxing hook for a solver task.</param>
        /// <param name="useSec">Flag to indicate whether execution control should be used.</param>
        [PermissionSet(SecurityAction.Demand, Name = "FullTrust")]
        public SolverMultimodeForegroundTask(string name, ISolvableDataObject solution, ISandboxHookDataObject sandboxHook, bool useSec)
            : base(name, solution, sandboxHook, useSec)
        {
            isInForegroundMode = true;
        }

        /// <summary>
        /// Initializes a new instance of the SolverMultimodeForegroundTask class.
        /// </summary>
        /// <param name="name">The unique name to refer to this DataEntity.</param>
        /// <param name="container">The container that will own this object.</param>
        /// <param name="solution">The solution that contains this solve.</param>
        /// <param name="useSec">Flag to indicate whether execution control should be used.</param>
        [PermissionSet(SecurityAction.Demand, Name = "FullTrust")]
        public SolverMultimodeForegroundTask(string name, DataObjectContainer container, ISolvableDataObject solution, bool useSec)
            : base(name, container, solution, useSec)
        {
            isInForegroundMode = true;
        }

        /// <summary>
        /// Initializes a new instance of the SolverMultimodeForegroundTask class.
        /// </summary>
        /// <param name="name">The unique name to refer to this DataEntity.</param>
        /// <param name="container">The container that will own this object.</param>
        /// <param name="solution">The solution that contains this solve.</param>
        /// <param name="sandboxHook">The sandboxing hook for a solver task.</param>
        /// <param name="useSec">Flag to indicate whether execution control should be used.</param>
        [PermissionSet(SecurityAction.Demand, Name = "FullTrust")]
        public SolverMultimodeForegroundTask(string name, DataObjectContainer container, ISolvableDataObject solution, ISandboxHookDataObject sandboxHook, bool useSec)
            : base(name, container, solution, sandboxHook, useSec)
        {
            isInForegroundMode = true;
        }

        /// <summary>
        /// Gets a value indicating if the SolverMultimodeForegroundTask is still in 
        /// foreground mode (i.e., it still blocks for its runs).  If it has been 
        /// resumed, this SolverTask is safe to consider as in "background" mode.
        /// Note that WasResumed will always return false if this SolverTask is the 
        /// original version (i.e., it was not deserialized from disk and resumed).
        /// </summary>
        public bool IsInForegroundMode
        {
            get
            {
                // A resumed task is never treated as foreground, even if SwitchToBackgroundMode
                // was never called.
                return !WasResumed && isInForegroundMode;
            }
        }

        /// <summary>
        /// Gets a value indicating whether or not the task is performed asynchronously.
        /// </summary>
        public override bool IsAsyncSolverTask
        {
            get
            {
                // Asynchronous exactly when not foreground, so the value changes after
                // SwitchToBackgroundMode or a resume.
                return !IsInForegroundMode;
            }
        }

        /// <summary>
        /// Wait for the solver task to be completed or interrupted by the user.
        /// </summary>
        protected override bool WaitAfterStartTask
        {
            get 
            {
                // Waiting happens only in foreground mode; a resumed task has no caller left to
                // block.
                return IsInForegroundMode;
            }
        }

        /// <summary>
        /// Gets the update state object to return when using the IUpdatable interface.
        /// </summary>
        protected override UpdateState UpdateStateObject
        {
            get 
            {
                // Foreground mode has already waited for the run, so a completed state is
                // reported; otherwise completion comes later.
                if (WaitAfterStartTask)
                {
                    return CreateCompletedUpdateState();
                }
                return CreateBackgroundUpdateState();    
            } 
        }

        /// <summary>
        /// Gets a value indicating whether to ignore the sandbox mode and force it to not use sandboxing, 
        /// regardless of what the user has selected in Tools->Options.
        /// </summary>
        protected override bool OverrideSandboxMode
        {
            get
            {
                // Always false, so the user's sandbox setting applies to this task.
                return false;
            }
        }

        /// <summary>
        /// Switch the solver task from foreground to background mode.
        /// </summary>
        public void SwitchToBackgroundMode()
        {
            // One-way: no member sets the flag back to true, and a later resume keeps the task in
            // background.
            isInForegroundMode = false;
        }

        /// <summary>
        /// Gets a value indicating if the wait loop should be broken.
        /// </summary>
        /// <returns>True if the wait should be broken, false otherwise.</returns>
        protected override bool BreakFromWait()
        {
            // Polled by the wait loop, so a switch to background ends the blocking wait on the
            // next check.
            return !IsInForegroundMode;
        }
    }
}
