#region Using directives

using System;
using System.Collections.Generic;
using System.Net;
using System.Security.Permissions;
using System.Threading;

using Melmedex.Addins.Infrastructure.Applicability;
using Melmedex.Addins.Infrastructure.DataObjectBaseClasses;
using Melmedex.Addins.Infrastructure.Exceptions;
using Melmedex.Addins.Infrastructure.Interfaces;
using Melmedex.Addins.Infrastructure.Providers.EventArgs.Interfaces;
using Melmedex.Addins.Infrastructure.Providers.Objects;
using Melmedex.Addins.Infrastructure.Providers.Objects.Interfaces;
using Melmedex.Addins.Infrastructure.Providers.Queries;
using Melmedex.Addins.Infrastructure.Solving.Inquiring;
using Melmedex.Addins.Infrastructure.Solving.Interfaces;
using Melmedex.Addins.Infrastructure.Solving.Queries;
using Melmedex.Addins.Infrastructure.Solving.Sandboxing;
using Melmedex.Addins.Infrastructure.Solving.Sec;
using Melmedex.Addins.Infrastructure.Solving.Sec.Communication;
using Melmedex.Addins.Infrastructure.Solving.Sec.InputPopulators;
using Melmedex.Addins.Infrastructure.Solving.Sec.Interfaces;
using Melmedex.Addins.Infrastructure.Solving.SolverTaskObjects;
using Melmedex.Addins.Infrastructure.Solving.TaskDefinitions;
using Melmedex.Addins.Infrastructure.Solving.Updating;
using Melmedex.Addins.Infrastructure.StaticHelpers;

using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.Locale;
using Melmedex.Core.Persistence;

using Melmedex.JobManager.Data;

using Melmedex.ParameterManager.Queries;

using Melmedex.ProjectSchematic;

using Melmedex.UI;

using Melmedex.Utilities;
#endregion

namespace Melmedex.Addins.Infrastructure.Solving.Data
{
    #region Using Directives

    using System;
    using System.Security.Permissions;

    using Melmedex.ProjectSchematic;
    using Melmedex.Core.DataModel;
    using Melmedex.Core.DataModel.DataObjects;
    using Melmedex.Core.DataSpecs;
    using Melmedex.JobManager.Data;

    using Melmedex.Addins.Infrastructure.DataObjectBaseClasses;
    using Melmedex.Addins.Infrastructure.Interfaces;
    using Melmedex.Addins.Infrastructure.Providers.Objects.Interfaces;
    using Melmedex.Addins.Infrastructure.Solving.Sandboxing;

    #endregion

    /// <summary>
    /// The entity name here must stay equal to BaseEntityName, since both name the same entity.
    /// Exposure is limited to the assembly and usage is internal, and the class is abstract, so
    /// only derived task data types are created.
    /// </summary>
    [DataEntity("PersistedTaskData", Exposure = ExposureLevel.Assembly, Usage = SpecUsage.Internal)]
    public abstract class PersistedTaskData : DesignPointTaggedDataObject, Infrastructure.Interfaces.IDataModelObject
    {
        #region Constants

        private const string BaseEntityName = "PersistedTaskData";

        #endregion

        #region Initialization

        /// <summary>
        /// Entity creation constructor.
        /// </summary>
        /// <param name="container">DataObjectContainer in which to create this object.</param>
        protected PersistedTaskData(DataObjectContainer container) :
            base(null, container)
        {
        }

        /// <summary>
        /// Deserialization constructor.
        /// </summary>
        /// <param name="name">Name of this DataObject.</param>
        /// <param name="container">Container of this DataObject.</param>
        protected PersistedTaskData(string name, DataObjectContainer container) :
            base(name, container)
        {
        }

        /// <summary>
        /// Protected constructor
        /// Creates a new instance of a PersistedTaskData.
        /// </summary>
        /// <param name="entityName">The name of the derived type in which this constructor is executed.</param>
        /// <param name="task">The SolverTask which this object will serve as a backing store for.</param>
        protected PersistedTaskData(string entityName, SolverTask task) :
            base(entityName, task.Container, DataObjectConstructorChooser.CreationConstructor)
        {
            if (task == null)
            {
                // The parameter name passed here must match the constructor's parameter name
                // "task" so the exception reports the right argument.
                throw new ArgumentNullException("task");
            }
        }

        #endregion

        #region IDataModelObject Implementation

        /// <summary>
        /// Explicit implementation, so this member is reachable only through the
        /// Interfaces.IDataModelObject interface. It forwards to the GetDataReference inherited
        /// from the base class and adds no behaviour of its own.
        /// </summary>
        DataReference Infrastructure.Interfaces.IDataModelObject.GetDataReference()
        {
            return GetDataReference();
        }

        #endregion
    }

    /// <summary>
    /// A SolverForegroundTask solves the design points.  It starts work as a SolverBackgroundTask, but waits for the background
    /// portion to complete.
    /// </summary>
    [DataEntity("SolverForegroundTask", Exposure = ExposureLevel.Assembly, Usage = SpecUsage.Internal)]
    public class SolverForegroundTask : SolverBackgroundTask
    {
        #region Constants

        /// <summary>The <see cref="T:Melmedex.Core.DataModel.DataEntity"/> name.</summary>
        public const string EntityName = "SolverForegroundTask";

        /// <remarks>
        /// This query is used to get the current status of the solver foreground task.
        /// </remarks>
        private const string StatusQueryName = "Infrastructure.SolverForegroundTaskGetStatus";

        #endregion

        #region Constructors

        /// <summary>
        /// Entity creation constructor.
        /// </summary>
        /// <param name="container">DataObjectContainer in which to create this object.</param>
        public SolverForegroundTask(DataObjectContainer container) :
            base(container)
        {
        }

        /// <summary>
        /// Deserialization constructor.
        /// </summary>
        /// <param name="name">Name of this DataObject.</param>
        /// <param name="container">Container of this DataObject.</param>
        public SolverForegroundTask(string name, DataObjectContainer container) :
            base(name, container)
        {
        }

        /// <summary>
        /// Public constructor
        /// Creates a new instance of a SolverForegroundTask.
        /// </summary>
        /// <param name="name">Name of the task.</param>
        /// <param name="solution">Solution to be used when solving design points.</param>
        [PermissionSet(SecurityAction.Demand, Name = "FullTrust")]
        public SolverForegroundTask(string name, ISolvableDataObject solution) :
            base(name, solution)
        {
        }

        /// <summary>
        /// Public constructor
        /// Creates a new instance of a SolverForegroundTask.
        /// </summary>
        /// <param name="name">Name of the task.</param>
        /// <param name="solution">Solution to be used when solving design points.</param>
        /// <param name="useSec">Should the Sec version be used?</param>
        [PermissionSet(SecurityAction.Demand, Name = "FullTrust")]
        public SolverForegroundTask(string name, ISolvableDataObject solution, bool useSec) :
            base(name, solution, useSec)
        {
        }

        /// <summary>
        /// Public constructor
        /// Creates a new instance of a SolverForegroundTask.
        /// </summary>
        /// <param name="name">Name of the task.</param>
        /// <param name="solution">Solution to be used when solving design points.</param>
        /// <param name="sandboxHook">Hook for sandboxing the SolverTask.</param>
        [PermissionSet(SecurityAction.Demand, Name = "FullTrust")]
        public SolverForegroundTask(string name, ISolvableDataObject solution, ISandboxHookDataObject sandboxHook) 
            : base (name, solution, sandboxHook)
        {
        }

        /// <summary>
        /// Public constructor
        /// Creates a new instance of a SolverForegroundTask.
        /// </summary>
        /// <param name="name">Name of the task.</param>
        /// <param name="solution">Solution to be used when solving design points.</param>
        /// <param name="sandboxHook">Hook for sandboxing the SolverTask.</param>
        /// <param name="useSec">Should the Sec version be used?</param>
        [PermissionSet(SecurityAction.Demand, Name = "FullTrust")]
        public SolverForegroundTask(string name, ISolvableDataObject solution, ISandboxHookDataObject sandboxHook,
            bool useSec) :
            base(name, solution, sandboxHook, useSec)
        {
        }

        /// <summary>
        /// Public constructor
        /// Creates a new instance of a SolverForegroundTask.
        /// </summary>
        /// <param name="name">Name of the task.</param>
        /// <param name="container">Container to create objects in.</param>
        /// <param name="solution">Solution to be used when solving design points.</param>
        /// <param name="useSec">Should the Sec version be used?</param>
        [PermissionSet(SecurityAction.Demand, Name = "FullTrust")]
        public SolverForegroundTask(string name, DataObjectContainer container, ISolvableDataObject solution,
            bool useSec) :
            base(name, container, solution, useSec)
        {
        }

        /// <summary>
        /// Public constructor
        /// Creates a new instance of a SolverForegroundTask.
        /// </summary>
        /// <param name="name">Name of the task.</param>
        /// <param name="container">Container to create objects in.</param>
        /// <param name="solution">Solution to be used when solving design points.</param>
        /// <param name="sandboxHook">Hook for sandboxing the SolverTask.</param>
        /// <param name="useSec">Should the Sec version be used?</param>
        [PermissionSet(SecurityAction.Demand, Name = "FullTrust")]
        public SolverForegroundTask(string name, DataObjectContainer container, ISolvableDataObject solution, 
            ISandboxHookDataObject sandboxHook, bool useSec) :
            base(name, container, solution, sandboxHook, useSec)
        {
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets whether the SolverTask can be solved asynchronously. Solving can only
        /// be either synchronous or asynchronous, never both.
        /// </summary>
        public override bool IsAsyncSolverTask
        {
            get
            {
                // Always false for this type, whatever constructor or solution was used, so
                // callers never treat it as an asynchronous solve.
                return false;
            }
        }

        #endregion

        #region Protected Properties

        /// <summary>
        /// Gets the value indicating whether this SolverTask recursively
        /// starts subordinate Tasks and waits for all of then to complete.
        /// </summary>        
        protected override bool WaitAfterStartTask
        {
            get
            {
                // Constant true, so starting this task also waits for the subordinate tasks it
                // starts. This is what separates it from the background task it derives from, and
                // it matches IsAsyncSolverTask returning false.
                return true;
            }
        }

        /// <summary>
        /// Gets a completed UpdateState object.
        /// </summary>        
        protected override UpdateState UpdateStateObject
        {
            get
            {
                // The state is created on every read and never stored. It is always a completed
                // state, because this task waits for its work to finish before the state is
                // reported.
                return CreateCompletedUpdateState();
            }
        }

        /// <summary>
        /// Gets the value indicating whether to override use of SandboxMode.
        /// </summary>
        protected override bool OverrideSandboxMode
        {
            // Constant true, so the forced mode from ForceSandboxMode applies to every instance
            // rather than only some of them.
            get { return true; }
        }

        /// <summary>
        /// Gets the force sandbox setting.
        /// </summary>
        protected override SandboxMode ForceSandboxMode
        {
            // Read together with OverrideSandboxMode, which always returns true. The value is
            // SandboxMode.None for every instance, including those built through a constructor
            // that takes a sandboxHook.
            get { return SandboxMode.None; }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Validate the subordinate ComponentSolveSettings entity.
        /// </summary>
        /// <param name="componentSolveSettingsEntity">
        /// JobManager.Data.ComponentSolveSettings entity provider.
        /// </param>
        /// <returns>The JobRunMode.</returns>
        protected override JobRunMode ValidateComponentSolveSettings(
            ISolutionSettingsEntityProvider componentSolveSettingsEntity)
        {
            // The settings provider is never read, so every job this task starts runs as a
            // foreground job, whatever run mode the component solve settings hold. A null argument
            // is therefore never dereferenced here.
            return JobRunMode.ForegroundJob;
        }
        #endregion
    }
}

namespace Melmedex.Addins.Infrastructure.Solving.Data
{
	/// <summary>
	/// The SolverTask DataEntity, which is used to start, reconnect to abandon, interrupt, and abort a solve.
	/// Extended by addins and/or built in Workbench.
	/// </summary>
	[DataEntity(SolverTask.BaseEntityName, Exposure=ExposureLevel.Public, Usage=SpecUsage.Provided)]
	public abstract class SolverTask : ProjectDisposedDataObject, IOwnWorkingDirectory, IDataModelObject, ISupportRegressionTimeout, IInquireJobFiles, IExitCodeSource
	{
		#region Constants

		public const string BaseEntityName = "SolverTask";
		public const string ReconnectMethodEntityName = "Reconnect";
		public const string AbandonMethodEntityName = "Abandon";
		public const string StopMethodEntityName = "Stop";
		public const string TaskIdKey = "TaskId";

		private const int WaitForFinishSleepTime = 100;
		private const uint ReconnectWaitTimeout = 100u;

		#endregion

		#region Private Fields

		private readonly object classLock = new object();
		private readonly object stateLock = new object();
		private readonly object stopLock = new object();
		private readonly object activeDataInitializationLock = new object();

		private DataReference persistedTaskData;

		private DataReference solverTaskDataDataReference;

		private bool isRunningAsPartOfDesignPointUpdateViaRsm;

		private string workingDirectory;

		private bool waitingForFinish;
		private AutoResetEvent shouldStopForegroundTask = new AutoResetEvent(false);
		private bool inStart;
		private bool forceIsRunningFalse;
		private bool errorState;

		private bool wasResumed;

		private JobRunMode cachedRunMode;
		private string cachedTaskId;

		private SolverTaskStatus solverState;

		private bool projectOperationEnforcementHooked;

		private bool invokedSecInterrupt;

		private IFullContext cachedUpdateContext;

		private ICopyInProgressFilesToWorkingDirectory customInquireJobSandboxAccessor;

		// Disposed
		private bool disposed;
		private ActiveSolverTaskData activeSolverTaskData;
		private SolverTaskData solverTaskData;
		private CommandCancellationStatus taskInterruptStatus;

		#endregion

		#region Public Types

		private delegate void DoStopDelegate<T>(T context, CommandCancellationStatus interruptType, bool performStop) where T : IProtectedContext;

		#endregion

		#region Constructors

		internal SolverTask(string name, DataObjectContainer container, ISolvableDataObject solution, ISandboxHookDataObject sandboxHook,
			ICopyInProgressFilesToWorkingDirectory customInquireJobSandboxAccessor, bool useSec)
			: base(name, container, DataObjectConstructorChooser.CreationConstructor)
		{
			this.customInquireJobSandboxAccessor = customInquireJobSandboxAccessor;

			solverTaskData = new SolverTaskData(container, solution, sandboxHook, useSec && SecUtilities.AllowSecUsage);
			solverTaskDataDataReference = solverTaskData.GetDataReference();
		}

		/// <summary>
		/// A <see cref="SolverTask"/> and an IQueryContext may be specified when activating based on a PersistedTaskData spec.
		/// This constructor exists so that DataObjectFactory.Create can be used to create an instance of this class
		/// and in turn will allow <see cref="DataObjectFactoryAttribute"/> to be used on derived classes.
		/// </summary>
		/// <param name="container">The container in which the data object is to reside.</param>
		protected SolverTask(DataObjectContainer container)
			: base(null, container)
		{
		}

		protected SolverTask(string name, DataObjectContainer container)
			: base(name, container)
		{
		}

		protected SolverTask(string name, ISolvableDataObject solution, ISandboxHookDataObject sandboxHook, bool useSec)
			: this(name, solution.Container, solution, sandboxHook, useSec)
		{
		}

		protected SolverTask(string name, ISolvableDataObject solution, bool useSec)
			: this(name, solution.Container, solution, useSec)
		{
		}

		protected SolverTask(string name, DataObjectContainer container, ISolvableDataObject solution, bool useSec)
			: this(name, container, solution, null, null, useSec)
		{
		}

		protected SolverTask(string name, DataObjectContainer container, ISolvableDataObject solution, ISandboxHookDataObject sandboxHook, bool useSec)
			: this(name, container, solution, sandboxHook, null, useSec)
		{
		}

		#endregion

		#region Base Solve Data Overrides

		[Spec(Access = SpecAccess.ReadWrite)]
		public JobRunMode RunMode
		{
			get
			{
				return cachedRunMode;
			}

			set
			{
				cachedRunMode = value;
			}
		}

		[Spec(Access = SpecAccess.ReadWrite)]
		public string WorkingDirectory
		{
			get
			{
				return workingDirectory;
			}

			set
			{
				workingDirectory = value;
			}
		}

		[Spec(Access = SpecAccess.ReadWrite)]
		public string TaskId
		{
			get
			{
				return cachedTaskId;
			}

			set
			{
				// TaskId can be set only once; the setter is treated as resuming a persisted task,
				// so it marks it resumed, connects the enforcement events and lets the derived
				// class resume.
				if (cachedTaskId != null)
				{
					throw new InvalidOperationException("TaskId can not be changed once it is set.");
				}

				cachedTaskId = value;
				wasResumed = true;
				ConnectProjectEvents();
				ResumeTaskId();
			}
		}

		[Spec(Access = SpecAccess.ReadWrite)]
		public DataReference PersistedTaskData
		{
			get
			{
				return persistedTaskData;
			}

			set
			{
				if (persistedTaskData != null)
				{
					throw new InvalidOperationException("The PersistedTaskData Spec can not be changed once it has been set");
				}

				persistedTaskData = value;
			}
		}

		[Spec(Access = SpecAccess.ReadWrite)]
		public DataReference SolverTaskDataDataReference
		{
			get
			{
				return solverTaskDataDataReference;
			}

			set
			{
				if (solverTaskDataDataReference != null)
				{
					throw new InvalidOperationException("The SolverTaskDataDataReference Spec can not be changed once it has been set");
				}

				solverTaskDataDataReference = value;
			}
		}

		[Spec(Access = SpecAccess.ReadWrite)]
		public SolverTaskStatus SolverState
		{
			get
			{
				return solverState;
			}

			set
			{
				solverState = value;
			}
		}

		[Spec(Access = SpecAccess.ReadWrite)]
		public bool IsRunningAsPartOfDesignPointUpdateViaRsm
		{
			get
			{
				return isRunningAsPartOfDesignPointUpdateViaRsm;
			}

			set
			{
				isRunningAsPartOfDesignPointUpdateViaRsm = value;
			}
		}

		public bool IsInAValidStateToInterrupt
		{
			get
			{
				lock (stateLock)
				{
					return InValidStateToInterrupt(SolverState, errorState);
				}
			}
		}

		public bool IsInAValidStateToAbort
		{
			get
			{
				lock (stateLock)
				{
					return InValidStateToAbort(SolverState, errorState);
				}
			}
		}

		#endregion

		#region IExitCodeSource

		public int ExitCode
		{
			get { return SolverExitCode; }
		}

		#endregion

		#region Internal Properties

		internal int NumberofInquireJobs
		{
			get
			{
				if (ActiveData == null)
				{
					return 0;
				}
				return ActiveData.NumberofInquireJobs;
			}
		}

		#endregion

		#region Protected Properties

		protected internal bool WasResumed
		{
			get
			{
				return wasResumed;
			}
		}

		protected virtual bool OverrideSandboxMode
		{
			get
			{
				return false;
			}
		}

		protected virtual SandboxMode ForceSandboxMode
		{
			get
			{
				throw new NotSupportedException("This must be overridden by derived classes");
			}
		}

		protected virtual IEnumerable<string> AdditionalSecPlugins
		{
			get
			{
				return new List<string>();
			}
		}

		protected virtual IEnumerable<string> AdditionalSecBootstrapPlugins
		{
			get
			{
				return new List<string>();
			}
		}

		protected IFullContext UpdateContext
		{
			get
			{
				// Falls back to the current write context when no start context was cached, for
				// example after resuming.
				return cachedUpdateContext ?? CurrentContext.AsWriteContext;
			}
		}

		protected bool UseSolverExecutionController
		{
			get
			{
				return solverTaskData.UseSolverExecutionController;
			}
		}

		protected SolverTaskData Data
		{
			get
			{
				// Lazily bound from the persisted reference when this instance was restored rather
				// than built by the creation constructor.
				if (solverTaskData == null)
				{
					solverTaskData = UpdateContext.Project.Bind<SolverTaskData>(solverTaskDataDataReference);
				}
				return solverTaskData;
			}
		}

		private ActiveSolverTaskData ActiveData
		{
			get
			{
				return activeSolverTaskData;
			}
		}

		#endregion

		#region Abstract Properties and Methods

		/// <summary>
		/// Gets the exit code from the solver.
		/// </summary>
		public abstract int SolverExitCode
		{
			get;
		}

		/// <summary>
		/// If this solver task should be run in the background or back ground or only foreground.
		/// </summary>
		public abstract bool IsAsyncSolverTask
		{
			get;
		}

		protected abstract bool WaitAfterStartTask { get; }

		protected abstract UpdateState UpdateStateObject { get; }

		protected abstract IInquireProxy CreateInquireProxy();

		protected abstract void ReconnectTask();

		protected abstract void AbandonTask();

		protected abstract void AbortTask(IOwnWorkingDirectory activeWorkingDirectory);

		protected abstract void AbortTaskForAbandon();

		protected abstract void InterruptTask(IOwnWorkingDirectory activeWorkingDirectory);

		protected abstract void WaitForInterruptToComplete();

		protected abstract void WaitForAbortToComplete();

		protected abstract void StartTask(
			ICanStartSolverTask startObject,
			SolverTaskStartTag startTag,
			ISolutionSettingsEntityProvider componentSolveSettingsEntity,
			TaskDefinitionBase taskDefinition,
			AddinSecInputWriter secInputWriter,
			SolverTaskSecInformation solverTaskSecInformation
			);

		protected abstract bool IsTaskRunning();

		protected abstract JobRunMode ValidateComponentSolveSettings(ISolutionSettingsEntityProvider componentSolveSettingsEntity);

		protected abstract void ValidateTaskDefinition(TaskDefinitionBase taskDefinition);

		protected abstract bool IsTaskStateValidForReconnect();

		protected abstract void CheckForReconnectTaskErrors(CommandCancellationStatus commandCancellationStatus);

		protected abstract void ResumeTaskId();

		protected abstract string GetTaskIdToCache();

		#endregion
		#region Static DataObject Getters

		public static void RemoveSolverTaskFromContainer(DataObjectContainer container)
		{
			if (container == null)
			{
				throw new ArgumentNullException("container");
			}

			SolverTask solverTask = GetSolverTaskDataObject(container, false);
			if (solverTask == null)
			{
				return;
			}

			container.DeleteDataObject(solverTask);
		}

		public static SolverTask GetSolverTaskDataObject(DataObjectContainer container)
		{
			return GetSolverTaskDataObject(container, false);
		}

		public static SolverTask GetSolverTaskDataObject(DataObjectContainer container, bool containerLocked)
		{
			return GetSingleDesignPointTaggedObjectForCurrentDesignPoint<SolverTask>(container, containerLocked);
		}

		public static SolverTask GetSolverTaskDataObject(DataContainerReference containerReference, ContainerKey containerKey)
		{
			IDataProject project = CurrentContext.AsQueryContext.Project;

			DataObjectContainer childContainer = (DataObjectContainer)project.GetContainerObject(containerReference, containerKey);

			return GetSolverTaskDataObject(childContainer, false);
		}

		#endregion

		#region Static Utility Methods

		public static bool IsSolverTaskInContainer(DataObjectContainer container)
		{
			if (container == null)
			{
				throw new ArgumentNullException("container");
			}

			IList<SolverTask> dataObjects = container.GetDataObjectsByType<SolverTask>();

			if (dataObjects == null || dataObjects.Count == 0)
			{
				return false;
			}

			// retrieve the current design point reference
			// suspend any locks first, instead of grabbing a ParameterContext whose locks will not get suspended
			DataReference currentDesignPointReference = null;
			using (CurrentContext.AsQueryContext.SuspendContainerLock(container.ContainerReference))
			{
				currentDesignPointReference = GetActiveDesignPointQuery.InvokeAndWait(CurrentContext.AsQueryContext);
			}

			if (currentDesignPointReference == null)
			{
				throw new InvalidOperationException("Could not determine the current design point");
			}

			foreach (SolverTask solverTask in dataObjects)
			{
				if (solverTask.TaggedDesignPoint == currentDesignPointReference)
				{
					return true;
				}
			}

			return false;
		}

		public static bool IsPendingSolverTaskInContainer(DataObjectContainer container)
		{
			return ApplicabilityFunctions.IsPendingSolverTaskUpdateInProgress(GetSolverTaskDataObject(container, false));
		}

		#endregion

		#region Public Methods

		public UpdateState Start(IFullContext context, ICanStartSolverTask startObject, SolverTaskStartTag startTag, SolverTaskSandboxInformation sandboxInformation)
		{
			return Start(context, startObject, startTag, sandboxInformation, null);
		}

		public UpdateState Start(IFullContext context, ICanStartSolverTask startObject, SolverTaskStartTag startTag, SolverTaskSandboxInformation sandboxInformation, SolverTaskSecInformation secInputInformation)
		{
			if (startTag == null)
			{
				throw new ArgumentNullException("startTag");
			}

			if (context == null)
			{
				throw new ArgumentNullException("context");
			}

			if (sandboxInformation == null)
			{
				throw new ArgumentNullException("sandboxInformation");
			}

			try
			{
				// Clears task objects tagged to design points other than the active one; a derived
				// container that does not support deletion must not stop the solve.
				DeleteLeftoverSolverTaskObjects();
			}
			catch (NotSupportedException)
			{
				// Deleting is not a requirement for this to proceed
			}

			lock (classLock)
			{
				lock (stateLock)
				{
					// Start runs at most once per instance: only the New state with no earlier
					// error is accepted, so a second call, or a call after a failure, throws.
					if (SolverState != SolverTaskStatus.New || errorState)
					{
						throw new InvalidOperationException("Expected the SolverTask State to be New, but was " + SolverState);
					}

					SolverState = SolverTaskStatus.Starting;
				}

				SolverTaskSandbox sandbox = null;
				UpdateState result = null;
				// Cached so that UpdateContext and the pushed context during progress callbacks
				// use the context of the design point being updated, not whichever one becomes
				// active later.
				cachedUpdateContext = context;
				try
				{
					// While inStart is true, IsRunning reports true before the task id and channel
					// events exist, so waiters do not see the task as finished too early.
					inStart = true;

					CopyDataFromStartTag(startTag);

					ISolutionSettingsEntityProvider componentSolveSettingsEntity = GetComponentSolveSettingsEntityProvider(startObject, startTag);

					// Derived classes are required to set the Run Mode
					RunMode = ValidateComponentSolveSettings(componentSolveSettingsEntity);

					TaskDefinitionBase taskDefinition = null;
					SandboxMode sandboxMode = sandboxInformation.SandboxMode;
					if (OverrideSandboxMode)
					{
						sandboxMode = ForceSandboxMode;
					}
					if (startObject != null)
					{
						// Let others mess with setting up the SolverTask or other Data objects
						startObject.BeforeStartSolverTask(this, startTag);

						// Use the custom function to determine what task definition
						// we can safely assume only one is needed
						taskDefinition = startObject.CreateTaskDefinition(this, startTag, sandboxMode);

						if (UseSolverExecutionController)
						{
							taskDefinition = SecUtilities.CloneTaskDefinitionForSecUse(this, taskDefinition);
						}
					}

					context.CommandCancellationStatusChanged += HandleCommandCancellationStatusChanged;

					// Connect up events to block certain actions while solving
					ConnectProjectEvents();

					ValidateTaskDefinition(taskDefinition);

					// Are there leftover files in the working directory from the previous update that should be cleaned up?
					// This can happen if a user crashes Workbench
					// Doing it here guarantees that no other solve processes should be
					// running at this point.  Also, it will make it safe to remove inquire files on reconnect.
					SecUtilities.CleanUpFilesLeftFromPreviousUpdate(WorkingDirectory);

					AddinSecInputWriter secInputWriter = null;
					SecCommunicationChannelBase communicationChannel = null;
					IInquireProxy inquireProxy;
					InquireFilesHelper inquireFilesHelper;
					FileInquirer fileInquirer;

					// Sandbox creation, the SEC setup and StartTask all run under one container
					// write lock so the container cannot change between them.
					using (context.ContainerWriteLock(Container.ContainerReference))
					{
						sandbox = new SolverTaskSandbox(this);
						SandboxCreationData creationData = sandbox.CreateSandbox(taskDefinition, sandboxMode, sandboxInformation.ConflictResolver);

						// Sandbox hook invocation
						if (Data.SandboxHook != null)
						{
							ISandboxHookDataObject sandboxHook = CurrentContext.AsQueryContext.Project.Bind<ISandboxHookDataObject>(
								Data.SandboxHook
								);
							sandboxHook.AfterCreateSandbox(this, startTag, sandbox);
						}

						if (UseSolverExecutionController)
						{
							SecCreationData secCreationData = HandleSecStartLogic(secInputInformation, componentSolveSettingsEntity, startObject, startTag, sandbox, true);
							secInputWriter = secCreationData.InputWriter;
							communicationChannel = secCreationData.CommunicationChannel;
						}

						HandleSandboxExternalFileMapPostprocessing(
							sandboxInformation,
							creationData,
							secInputWriter
						);

						StartTask(
							startObject,
							startTag,
							componentSolveSettingsEntity,
							creationData.SandboxedTaskDefinition,
							secInputWriter,
							secInputInformation
						);
					}

					// Now cache the TaskID from SolverTask
					cachedTaskId = GetTaskIdToCache();

					if (String.IsNullOrEmpty(TaskId))
					{
						throw new InvalidOperationException("The derived SolverTask must set SolverTask.TaskId during StartTask");
					}

					inquireProxy = CreateInquireProxy();
					inquireFilesHelper = new InquireFilesHelper(inquireProxy);
					fileInquirer = CreateFileInquirer(sandbox);

					if (UseSolverExecutionController)
					{
						if (communicationChannel == null)
						{
							throw new InvalidOperationException("A communication channel should have been created at this point");
						}

						IChannelHook channelHook = CreateCommunicationChannelHook(communicationChannel, inquireFilesHelper);
						if (channelHook != null)
						{
							communicationChannel.SetChannelHook(channelHook);
						}
					}

					// Guarded by the same lock as the lazy rebuild in
					// StartPollingForSpecifiedOutputFiles and StartSynchronizer, so a concurrent
					// caller cannot build a second ActiveSolverTaskData.
					lock (activeDataInitializationLock)
					{
						activeSolverTaskData = new ActiveSolverTaskData(inquireProxy, inquireFilesHelper, fileInquirer, communicationChannel);
					}

					if (startObject != null)
					{
						// Let others mess with setting up the SolverTask or other Data objects
						if (sandbox.SandboxMode == SandboxMode.None)
						{
							startObject.AfterStartSolverTask(this, startTag, this);
						}
						else
						{
							startObject.AfterStartSolverTask(this, startTag, sandbox);
						}
					}
					inStart = false;

					lock (stateLock)
					{
						SolverState = SolverTaskStatus.Started;
					}

					if (WaitAfterStartTask)
					{
						WaitForFinish(context, true);
					}

					// At this point we are done
					result = UpdateStateObject;
				}
				catch (Exception)
				{
					errorState = true;

					// In the waiting mode a failure may come from the reconnect inside
					// WaitForFinish, which has already cleaned up and left Container null; cleanup
					// is repeated only if the task is still in a container.
					if (WaitAfterStartTask)
					{
						if (Container != null)
						{
							PerformReconnectCleanup(context, sandbox, TryBindToPersistedTaskDataObject());
						}
					}
					else
					{
						PerformReconnectCleanup(context, sandbox, TryBindToPersistedTaskDataObject());
					}

					// Raw rethrow
					throw;
				}

				UIHelpers.ForcePropertiesViewRefresh();

				return result;
			}
		}

		[PermissionSet(SecurityAction.Demand, Name = "FullTrust")]
		public void Reconnect(IFullContext context)
		{
			Reconnect(context, false);
		}

		[PermissionSet(SecurityAction.Demand, Name = "FullTrust")]
		public void Reconnect(IFullContext context, bool callingFromStopCommand)
		{
			lock (classLock)
			{
				SolverTaskSandbox sandbox = null;

				// =================================
				// Abstract SolverTask Orchestration
				// =================================

				try
				{
					lock (stateLock)
					{
						// Reconnect is accepted only after a start (Started, Stopping,
						// Interrupted, Aborted, Reconnecting); New means nothing was started and
						// Reconnected means this has already run once.
						if (errorState || SolverState == SolverTaskStatus.New || SolverState == SolverTaskStatus.Reconnected)
						{
							throw new InvalidOperationException("Expected the SolverTask State to be Started, Aborted or Interrupted but was " + SolverState);
						}

						SolverState = SolverTaskStatus.Reconnecting;
					}

					sandbox = GetSolverTaskSandbox();

					EnsureReconnectIsFromSameHost();

					// Solver tasks started in the background (foreground and background regular commands)
					// may get here by running through this code
					// However, we need to skip this sequence of calls in this case
					// because the destination project has been returned to the caller
					// and operations like:
					// - Waiting for a job to finish (it should already be finished)
					// - Communicating with the sec using the communication channel
					//could easily cause a failure because it these channels may
					//be disposed of at this time
					// Therefore, only run it in it's normal course
					if (!waitingForFinish)
					{
						using (context.ProgressMonitor)
						{
							PrepareTaskForReconnect();

							ReconnectStopInquireAndWaitForFinish(context, sandbox);

							// This will throw if the container has been destroyed
							// This is OK, because we can't do anything after this anyway
							ISolvableDataObject solvableDataObject = context.Project.TryBind<ISolvableDataObject>(Data.Solution);

							if (!InValidReconnectState(sandbox))
							{
								solvableDataObject.ThrowCannotReconnectException();
							}

							// Track if an exception is thrown while calling inquire files and handling the output
							// Unlike regular solver code, we don't throw the exception directly
							// Instead we throw it after the sandbox has been cleaned up
							// This ensures that the output files generated so far have to chance to be copied out
							// There is always the chance something could go wrong in this process and it's nice that the
							// Project holds onto the files so that the user has to chance to recover.
							bool solvableDataObjectReconnectExceptionOccurred = false;
							Exception solvableDataObjectReconnectException = null;
							ReconnectResults solvableDataObjectReconnectResults = null;
							SecReconnectHandler secReconnectHandler = null;
							// If the sec failed to start at a user read-able for non-concealable reason it should not trump the solution
							// reconnect failing, but it should be reported to the user at the very end of reconnect
							UserReadableFailureException secFailureCauseException = null;
							try
							{
								if (sandbox == null)
								{
									throw new InvalidOperationException("Expected a SolverTaskSandbox, but one was not found");
								}
								if (sandbox.TaggedDesignPoint != TaggedDesignPoint)
								{
									throw new InvalidOperationException("The SolverTaskSandbox that was found is not associated with this SolverTask");
								}

								try
								{
									secReconnectHandler = ReconnectSec(sandbox, out secFailureCauseException);
								}
								finally
								{
									// From the File Inquirer
									ReconnectSandbox(sandbox);

									CleanupBeforeReconnectSolution();
								}

								// =================================
								// Solvable DataObject Orchestration
								// =================================

								try
								{
									solvableDataObjectReconnectResults = solvableDataObject.OnTaskReconnect(this,
										taskInterruptStatus
										);
								}
								catch (Exception reconnectException)
								{
									solvableDataObjectReconnectExceptionOccurred = true;
									solvableDataObjectReconnectException = reconnectException;
								}
								finally
								{
									// Checks run in a fixed order and each one can throw: abort
									// first, then task errors, then SEC start failure, then the
									// exit code, and the deferred SEC cause last. Only the first
									// exception is kept, and it is rethrown after the sandbox has
									// been cleaned up.
									try
									{
										// If the task is reconnected to during an abort, then we don't
										// want any leftover files in the Project/persisted container - bail out
										ThrowUpdateAbortedIfApplicableDuringReconnect();

										// This will throw an exception if needed
										// We need to perform this logic, but throw this exception lastly
										// Making it unreachable is not an option because the solver may have
										// failed on errors which would be hit first...leaving users with no information
										// Also it is possible that no errors occur...so we need to have this code run
										// anyway
										CheckForReconnectTaskErrors(taskInterruptStatus);

										// AFTER the DataObject has been called give SEC a chance to fail
										// this is a fallback in case at a higher level there no projects were
										// opened but a SEC failure was tracked (projectless update)
										if (secReconnectHandler != null && secReconnectHandler.ThrowSecFailedToStartException)
										{
											SecUtilities.ThrowSecFailedToStartException();
										}

										ExitCodeEvaluator exitCodeEvaluator = new ExitCodeEvaluator(
											solvableDataObject,
											this,
											secReconnectHandler,
											taskInterruptStatus
											);
										exitCodeEvaluator.ThrowExitCodeExceptionIfNeeded();
										if (secFailureCauseException != null)
										{
											// The sec failure is reported to the user at the very end of reconnect
											throw new UserReadableFailureException(
												secFailureCauseException.Message, secFailureCauseException
												);
										}
									}
									catch (Exception reconnectException)
									{
										// We want to make sure that output files generated are copied out,
										// we don't want to raise exceptions here
										solvableDataObjectReconnectExceptionOccurred = true;
										solvableDataObjectReconnectException = reconnectException;
									}
									finally
									{
										// This really cleans up the job
										ReconnectTask();
									}
								}
								// Only after the sandbox copy-out may the stored exception be
								// raised; a concealable abort exception is swallowed when Stop is
								// the caller.
								if (solvableDataObjectReconnectException != null)
								{
									ThrowExceptionIfItShouldNotBeHidden(solvableDataObjectReconnectException, callingFromStopCommand);
								}

								// From the File Inquirer
								sandbox.CleanupSandbox();
							}
							finally
							{
								SignalAppropriateState(solvableDataObjectReconnectResults,
									taskInterruptStatus,
									solvableDataObjectReconnectExceptionOccurred,
									solvableDataObject
									);
							}
						}
					}
				}
				finally
				{
					lock (stateLock)
					{
						SolverState = SolverTaskStatus.Reconnected;
					}

					// Whatever the path, this deletes the sandbox, the persisted data, the task
					// data and this task, so a task can be reconnected only once.
					PerformReconnectCleanup(context, sandbox, TryBindToPersistedTaskDataObject());
				}
			}
		}

		public void Abandon(IFullContext context)
		{
			lock (classLock)
			{
				// 'Solution' is not null because we assume it is set when the SolverTask was created
				ISolvableDataObject solvableDataObject = context.Project.TryBind<ISolvableDataObject>(Data.Solution);
				SolverTaskSandbox sandbox = GetSolverTaskSandbox();

				try
				{
					StopInquireTimers();

					try
					{
						// Abandon is best effort: a failed abort or a failed solution callback
						// must not prevent the files and records from being removed.
						if (IsRunning())
						{
							AbortTaskForAbandon();
						}
					}
					// This is all best effort
					catch (Exception)
					{
					}

					if (solvableDataObject != null)
					{
						try
						{
							solvableDataObject.OnTaskAbandoned(context, this);
						}
						// No need to do anything as the files are going to be deleted anyway
						catch (Exception)
						{
						}
					}

					AbandonTask();
					if (sandbox != null)
					{
						sandbox.FinalBruteForceClean();
					}
				}
				finally
				{
					// Tell other objects (like PersistedTaskData) that the stop is complete.
					// They may need to do additional cleanup.
					try
					{
						SignalAppropriateState(null, taskInterruptStatus, true, solvableDataObject);
					}
					finally
					{
						PerformReconnectCleanup(context, sandbox, TryBindToPersistedTaskDataObject());
					}
				}
			}
		}

		[PermissionSet(SecurityAction.Demand, Name = "FullTrust")]
		public void Stop(IFullContext context, CommandCancellationStatus interruptType)
		{
			// solverState is read without stateLock, so this early return can race with a
			// concurrent Reconnect; the state checks in the generic Stop are done under the lock.
			if (solverState == SolverTaskStatus.Reconnecting || solverState == SolverTaskStatus.Reconnected)
			{
				// Stop is a noop
				return;
			}
			Stop(context, interruptType, DoStopWithoutLock, false);
		}

		public void StopBackground(IProtectedContext context, CommandCancellationStatus interruptType)
		{
			Stop(context, interruptType, DoStopWithoutLockBackground, true);
		}

		public void StartPollingForSpecifiedOutputFiles()
		{
			lock (activeDataInitializationLock)
			{
				if (ActiveData == null)
				{
					RebuildActiveDataObject();
				}
			}

			// ActiveData is not null because it was just constructed
			cachedUpdateContext = CurrentContext.AsWriteContext;
			ActiveData.StartPollingForSpecifiedOutputFiles();
		}

		[PermissionSet(SecurityAction.Demand, Name = "FullTrust")]
		public bool IsRunning()
		{
			if (forceIsRunningFalse)
			{
				return false;
			}

			// The instance may not be receiving ChannelEvents yet as part of another command
			if (inStart)
			{
				return true;
			}

			return IsTaskRunning();
		}

		public void WaitForFinish(IFullContext context)
		{
			WaitForFinish(context, false);
		}

		#endregion

		#region DataObject Overrides

		public override void AugmentPersistedData(IDictionary<string, object> dataPairs, IProtectedContext context)
		{
			if (String.IsNullOrEmpty(TaskId))
			{
				throw new InvalidOperationException("A SolverTask can not be persisted until it has been started");
			}

			base.AugmentPersistedData(dataPairs, context);
		}

		#endregion

		#region Public Helpers

		public PersistedTaskData TryBindToPersistedTaskDataObject()
		{
			if (PersistedTaskData == null)
			{
				return null;
			}

			if (!PersistedTaskData.IsAlive)
			{
				throw new InvalidOperationException("PersistedTaskData can not be accessed once it has been deleted from it's Container.");
			}

			return CurrentContext.AsQueryContext.Project.Bind<PersistedTaskData>(PersistedTaskData);
		}

		public void KillTask(IOwnWorkingDirectory activeWorkingDirectory)
		{
			AbortTask(activeWorkingDirectory);
		}

		public void InterruptSec(IOwnWorkingDirectory activeWorkingDirectory)
		{
			invokedSecInterrupt = true;
			SecUtilities.InvokeInterrupt(activeWorkingDirectory.WorkingDirectory);
		}

		public void StartSynchronizer()
		{
			lock (activeDataInitializationLock)
			{
				if (ActiveData == null)
				{
					RebuildActiveDataObject();
				}
			}

			if (!ActiveData.IsSynchronizerActive)
			{
				SolverTaskSandbox sandbox = GetSolverTaskSandbox();

				// It is assumed that Start is called from the main thread
				// So the current context will be the context on the current DesignPoint
				// And therefore this call will complete before Start does
				ActiveData.StartSynchronizer(sandbox, this);
			}
		}

		public void InvokeOperationOnSandbox(OperationToInvokeOnSandbox operationToInvoke, object tag, bool containerLocked)
		{
			if (operationToInvoke == null)
			{
				throw new ArgumentNullException("operationToInvoke");
			}

			// This method should not spin off an exception if the solution has completed
			lock (stateLock)
			{
				if (solverState != SolverTaskStatus.Started)
				{
					return;
				}
			}

			SolverTaskSandbox sandbox = GetSolverTaskSandboxNoContainerLock(containerLocked);
			operationToInvoke.Invoke(sandbox.WorkingDirectory, tag);
		}

		public void CleanUpBeforeTimeout()
		{
			if (IsInAValidStateToAbort)
			{
				StopBackground(CurrentContext.AsWriteContext, CommandCancellationStatus.Aborted);
			}
		}

		public void InquireDownloadComplete(InquireCompletedEventArgs eventArgs)
		{
			if (ActiveData == null)
			{
				throw new InvalidOperationException("Expected an instance of ActiveSolverTaskData to exist");
			}

			ActiveData.OnInquireFilesComplete(eventArgs, UpdateContext);

			// try to pass the event to the solving implementation
			try
			{
				if (Data.Solution != null && Data.Solution.IsAlive)
				{
					ISolvableDataObject solvableDataObject = UpdateContext.Project.TryBind<ISolvableDataObject>(Data.Solution);

					if (solvableDataObject != null)
					{
						try
						{
							// push the update context so that any asynchronous queries that may
							// be executed by OnTaskProgress occur on the current update design point instead
							// of whatever the current active design point may be
							PushCurrentContextIfAppropriate();

							solvableDataObject.OnTaskProgress(eventArgs, this);
						}
						finally
						{
							PopCurrentContextIfAppropriate();
						}
					}
				}
			}
			catch (ProjectDataNotFoundException)
			{
				// Project not found, indicates that Solution could not be found
				// So just bail out
			}
		}

		#endregion

		#region Public Static State Checks and Validation

		internal static void AssertInValidStateToStop(SolverTaskStatus state, CommandCancellationStatus interruptType, bool errorState)
		{
			if (errorState)
			{
				throw new InvalidOperationException("SolverTask is in an errored State and can not be interrupted or stopped");
			}

			if (interruptType == CommandCancellationStatus.Aborted)
			{
				if (!InValidStateToAbort(state))
				{
					throw new InvalidOperationException("Expected the SolverTask State to be Started or Interrupted, but was " + state);
				}
			}
			else if (interruptType == CommandCancellationStatus.Interrupted)
			{
				if (!InValidStateToInterrupt(state))
				{
					throw new InvalidOperationException("Expected the SolverTask State to be Started, but was " + state);
				}
			}
		}

		internal static bool InValidStateToInterrupt(SolverTaskStatus state, bool errorState)
		{
			// The errored check throws rather than returning false, so callers find out that the
			// task failed and cannot be stopped.
			if (errorState)
			{
				throw new InvalidOperationException("SolverTask is in an errored State and can not be interrupted");
			}

			return InValidStateToInterrupt(state);
		}

		internal static bool InValidStateToInterrupt(SolverTaskStatus state)
		{
			if (state == SolverTaskStatus.Started)
			{
				return true;
			}

			return false;
		}

		internal static bool InValidStateToAbort(SolverTaskStatus state, bool errorState)
		{
			if (errorState)
			{
				throw new InvalidOperationException("SolverTask is in an errored State and can not be interrupted");
			}

			return InValidStateToAbort(state);
		}

		internal static bool InValidStateToAbort(SolverTaskStatus state)
		{
			if (state == SolverTaskStatus.Started || state == SolverTaskStatus.Interrupted)
			{
				return true;
			}

			return false;
		}

		internal static bool ShouldSkipStop(SolverTaskStatus state, CommandCancellationStatus interruptType, bool backgroundMode)
		{
			if (interruptType == CommandCancellationStatus.Interrupted)
			{
				return ShouldSkipInterrupt(state, backgroundMode);
			}
			else if (interruptType == CommandCancellationStatus.Aborted)
			{
				return ShouldSkipAbort(state, backgroundMode);
			}

			return false;
		}

		internal static bool ShouldSkipInterrupt(SolverTaskStatus state, bool backgroundMode)
		{
			if (!backgroundMode)
			{
				if (state == SolverTaskStatus.Interrupted)
				{
					return true;
				}
			}

			return false;
		}

		internal static bool ShouldSkipAbort(SolverTaskStatus state, bool backgroundMode)
		{
			if (!backgroundMode)
			{
				if (state == SolverTaskStatus.Aborted)
				{
					return true;
				}
			}

			return false;
		}

		/// <summary>
		/// Busy-waits in 10 ms steps with no time limit until the state leaves New and Starting; a
		/// Start that never runs leaves the caller here for good.
		/// </summary>
		internal void WaitUntilStarted()
		{
			bool shouldWait = true;

			while (shouldWait)
			{
				lock (stateLock)
				{
					shouldWait = false;

					if (solverState == SolverTaskStatus.New || solverState == SolverTaskStatus.Starting)
					{
						shouldWait = true;
					}
				}

				Thread.Sleep(10);
			}
		}

		#endregion

		#region Protected Helpers and Overrides

		protected virtual UpdateState CreateBackgroundUpdateState()
		{
			UpdateState updateState = new UpdateState();
			updateState.State = UpdateState.StateCode.Running;
			updateState.BackgroundTask = GetDataReference();

			updateState.AddinBackgroundTaskInfo = new Dictionary<string, string>();
			updateState.AddinBackgroundTaskInfo.Add(TaskIdKey, TaskId);
			updateState.RemoteTaskId = TaskId;

			return updateState;
		}

		protected virtual UpdateState CreateCompletedUpdateState()
		{
			UpdateState updateState = new UpdateState();
			updateState.State = UpdateState.StateCode.Completed;
			return updateState;
		}

		protected virtual void CleanupBeforeReconnectSolution()
		{
		}

		protected virtual IChannelHook CreateCommunicationChannelHook(SecCommunicationChannelBase communicationChannel, InquireFilesHelper inquireFilesHelper)
		{
			return null;
		}

		protected virtual void PrepareTaskForReconnect()
		{
		}

		protected override void Dispose(bool disposing)
		{
			// Guarded by the disposed flag, so the self-dispose in PerformReconnectCleanup
			// followed by a dispose from the container does not close the event twice.
			if (disposing && !disposed)
			{
				shouldStopForegroundTask.Close();
				StopActiveOperations();
				DisposeActiveSolverTaskData();
				DisconnectProjectEvents();
			}
			disposed = true;
			base.Dispose(disposing);
		}

		protected virtual bool BreakFromWait()
		{
			return false;
		}

		protected virtual int OverridePollingInterval(int addinSpecifiedPollingInterval)
		{
			return addinSpecifiedPollingInterval;
		}

		protected void PushCurrentContextIfAppropriate()
		{
			if (cachedUpdateContext != null)
			{
				CurrentContext.Push(cachedUpdateContext);
			}
		}

		protected void PopCurrentContextIfAppropriate()
		{
			if (cachedUpdateContext != null)
			{
				CurrentContext.Pop();
			}
		}

		protected override void OnDesignPointNoLongerTaggedDesignPoint(BaseDesignPointChangedProviderEventArgs eventArgs)
		{
			// Always dispose the SolverTask, as it may have started an operation running in the background
			// We don't want it hanging around!
			this.Dispose();
		}

		protected void ThrowUpdateAbortedException()
		{
			ThrowUpdateAbortedException(false);
		}

		protected virtual ISolutionSettingsEntityProvider GetComponentSolveSettingsEntityProvider(ICanStartSolverTask startObject, SolverTaskStartTag startTag)
		{
			return new ComponentSolveSettingsEntityProvider(
				GetComponentSolveSettingsEntity(startObject, startTag)
			);
		}

		#endregion

		#region Private Helpers

		private static void DeleteTaskRelatedObjectsForDesignPointZero(DataObjectContainer cachedContainer)
		{
			// Careful of the order here
			CleanUpAndDeleteFromContainer<SolverTask>(cachedContainer, (task) => { task.Dispose(); });
			CleanUpAndDeleteFromContainer<SolverTaskSandbox>(cachedContainer, (task) => { task.DeleteTaskFileStorageObjects(); });
			// No cleanup
			CleanUpAndDeleteFromContainer<SolverTaskData>(cachedContainer, (task) => { });
			CleanUpAndDeleteFromContainer<PersistedTaskData>(cachedContainer, (task) => { });
		}

		private static void CleanUpAndDeleteFromContainer<T>(DataObjectContainer cachedContainer, Action<T> cleanupAction)
			where T : DesignPointTaggedDataObject
		{
			IEnumerable<T> solverRelatedobjectsZero = GetDesignPointTaggedObjectsForDesignPoint<T>(
				cachedContainer,
				new DesignPointZeroProvider(),
				true
			);

			if (solverRelatedobjectsZero == null)
			{
				return;
			}

			foreach (T solverTaskRelatedObject in solverRelatedobjectsZero)
			{
				cleanupAction(solverTaskRelatedObject);
				cachedContainer.DeleteDataObject(solverTaskRelatedObject);
			}
		}

		private void DeleteLeftoverSolverTaskObjects()
		{
			DataReference activeDesignPointReference = GetActiveDesignPointQuery.InvokeAndWait(CurrentContext.AsQueryContext);

			IEnumerable<DataReference> dataReferences;

			// SolverTask

			dataReferences = ProjectSchematicHelper.GetDataReferencesByType(CurrentContext.AsWriteContext, Container.ContainerReference, SolverTask.BaseEntityName);

			foreach (DataReference dataReference in dataReferences)
			{
				SolverTask solverTask = CurrentContext.AsWriteContext.Project.TryBind<SolverTask>(dataReference);

				// Objects with no design point tag, or tagged with the active one, are kept; only
				// objects left over from other design points are deleted.
				if (solverTask.TaggedDesignPoint != null && solverTask.TaggedDesignPoint != activeDesignPointReference)
				{
					using (CurrentContext.AsWriteContext.ContainerWriteLock(Container.ContainerReference))
					{
						Container.DeleteDataObject(solverTask);
					}
				}
			}

			// SolverTaskData

			dataReferences = ProjectSchematicHelper.GetDataReferencesByType(CurrentContext.AsWriteContext, Container.ContainerReference, "SolverTaskData");

			foreach (DataReference dataReference in dataReferences)
			{
				SolverTaskData solverTaskData = CurrentContext.AsWriteContext.Project.TryBind<SolverTaskData>(dataReference);

				if (solverTaskData.TaggedDesignPoint != null && solverTaskData.TaggedDesignPoint != activeDesignPointReference)
				{
					using (CurrentContext.AsWriteContext.ContainerWriteLock(Container.ContainerReference))
					{
						Container.DeleteDataObject(solverTaskData);
					}
				}
			}

			// SolverTaskSandbox

			dataReferences = ProjectSchematicHelper.GetDataReferencesByType(CurrentContext.AsWriteContext, Container.ContainerReference, "SolverTaskSandbox");

			foreach (DataReference dataReference in dataReferences)
			{
				SolverTaskSandbox sandbox = CurrentContext.AsWriteContext.Project.TryBind<SolverTaskSandbox>(dataReference);

				if (sandbox.TaggedDesignPoint != null && sandbox.TaggedDesignPoint != activeDesignPointReference)
				{
					using (CurrentContext.AsWriteContext.ContainerWriteLock(Container.ContainerReference))
					{
						sandbox.DeleteTaskFileStorageObjects();
						Container.DeleteDataObject(sandbox);
					}
				}
			}
		}

		private void ThrowUpdateAbortedException(bool concealable)
		{
			UserReadableFailureException ex;
			if (concealable)
			{
				ex = new UserReadableConcealableDuringAbortUpdateFailureException(Message.Format("Update aborted"));
			}
			else
			{
				ex = new UserReadableUpdateAbortedFailureException(Message.Format("Update aborted"));
			}
			ex.SetIncludeCallStack(false);
			ex.SetDataContainerReference(Container.ContainerReference);

			throw ex;
		}

		private FileInquirer CreateFileInquirer(SolverTaskSandbox sandbox)
		{
			return new FileInquirer(
				sandbox.OutputTaskFiles,
				customInquireJobSandboxAccessor ?? sandbox,
				InquireFiles,
				OverridePollingInterval
			);
		}

		private void SignalAppropriateState(
			ReconnectResults solutionReconnectResults, 
			CommandCancellationStatus interruptStatus,
			bool solutionReconnectExceptionOccurred,
			ISolvableDataObject solvableDataObject
			)
		{
			// Outputs are marked generated only when reconnect returned results, no exception was
			// stored, and the run ended normally or by interrupt; an aborted or failed run forces
			// regeneration, with or without results.
			if (solutionReconnectResults != null)
			{
				if (interruptStatus == CommandCancellationStatus.Normal || interruptStatus == CommandCancellationStatus.Interrupted)
				{
					// the update did NOT fail
					// the update was NOT aborted
					// Outputs were definitely generated
					// Safe to update container state
					if (!solutionReconnectExceptionOccurred && solutionReconnectResults.OutputsGenerated)
					{
						using (CurrentContext.AsWriteContext.ContainerWriteLock(Container.ContainerReference))
						{
							Container.SignalOutputsGenerated();
							solvableDataObject.OnSuccessfulUpdate(this, interruptStatus);
						}
					}
				}
			}
			if (interruptStatus == CommandCancellationStatus.Aborted || solutionReconnectExceptionOccurred)
			{
				// the update failed, was aborted or outputs were definitely not successfully generated
				// - must force regeneration
				// i.e. signal to force regeneration

				// Safe to update container state
				using (CurrentContext.AsWriteContext.ContainerWriteLock(Container.ContainerReference))
				{
					Container.SignalModified();
				}
			}
		}

		private void PerformReconnectCleanup(IFullContext context, SolverTaskSandbox sandbox, PersistedTaskData persistedData)
		{
			// Set first so that IsRunning returns false from here on, even while the derived task
			// still reports itself as running.
			forceIsRunningFalse = true;
			context.CommandCancellationStatusChanged -= HandleCommandCancellationStatusChanged;

			DisconnectProjectEvents();

			DisposeActiveSolverTaskData();

			// Remove everything related
			// Except for the Solution and its associated Job Objects, these will be cleaned up like all other Solutions
			if (Container != null)
			{
				using (context.ContainerWriteLock(Container.ContainerReference))
				{
					// Sandbox object
					if (sandbox != null)
					{
						if (sandbox.Container != null)
						{
							sandbox.FinalBruteForceClean();
							sandbox.DeleteTaskFileStorageObjects();
							Container.DeleteDataObject(sandbox);
						}
					}

					// If there was a persisted task
					if (persistedData != null)
					{
						if (persistedData.Container != null)
						{
							Container.DeleteDataObject(persistedData);
						}
					}

					// SolverTaskData object
					if (this.Data != null)
					{
						if (this.Data.Container != null)
						{
							Container.DeleteDataObject(this.Data);
						}
					}

					// We save a reference to the container before disposing anything
					DataObjectContainer cachedContainer = Container;

					Dispose(); // This is a self dispose!

					// Container is read again after Dispose; this depends on Dispose leaving the
					// container reference in place.
					Container.DeleteDataObject(this);

					DeleteTaskRelatedObjectsForDesignPointZero(cachedContainer);
				}
				UIHelpers.ForcePropertiesViewRefresh();
			}
		}

		private void HandleCommandCancellationStatusChanged(object sender, CommandCancellationStatusChangedEventArgs e)
		{
			// Async tasks keep running after the command is cancelled; they are stopped only
			// through explicit Stop or StopBackground calls.
			if (IsAsyncSolverTask)
			{
				return;
			}

			if (e.Status == CommandCancellationStatus.Interrupted || e.Status == CommandCancellationStatus.Aborted)
			{
				Stop(e.Context, e.Status);
			}
		}

		private bool InValidReconnectState(SolverTaskSandbox sandbox)
		{
			if (Container == null)
			{
				return false;
			}

			if (!sandbox.IsInValidReconnectState)
			{
				return false;
			}

			if (!IsTaskStateValidForReconnect())
			{
				return false;
			}

			return true;
		}

		private void StopInquireTimers()
		{
			if (ActiveData == null)
			{
				return;
			}

			ActiveData.StopInquireTimers();
		}

		private void FlushInquireProxyExceptions()
		{
			if (ActiveData == null)
			{
				return;
			}

			activeSolverTaskData.FlushInquireProxyExceptions();
		}

		private void WaitForFinish(IFullContext context, bool allowBreakWait)
		{
			lock (classLock)
			{
				waitingForFinish = true;
			}

			bool stop = false;
			bool breakWait = false;
			// We need to be able to respond to stop messages
			// The only way to do that is always WaitOne with a timeout
			// A cleaner way to do it would be using a TimerCommand,
			// however TimerCommand is an addin feature and SolverTask is an Infrastructure class
			while (IsRunning())
			{
				if (allowBreakWait && BreakFromWait())
				{
					breakWait = true;
					break;
				}

				// WaitOne with a timeout keeps IsRunning and BreakFromWait re-checked every 100
				// ms, while Stop can still end the wait at once by setting the event.
				bool stopped = shouldStopForegroundTask.WaitOne(WaitForFinishSleepTime);
				if (stopped == true)
				{
					stop = true;
					break;
				}
			}

			// Clearing the flag under classLock pairs with Reconnect, which reads it under the
			// same lock to choose whether to run the full reconnect sequence.
			lock (classLock)
			{
				waitingForFinish = false;
			}

			// The stop request is carried out here on the waiting thread rather than inside Stop,
			// because Stop only signals the event when WaitAfterStartTask is true.
			if (stop)
			{
				// A stop was requested, which reconnects when it is done
				DoStopWithoutLock(CurrentContext.AsWriteContext, taskInterruptStatus, true);
			}
			else
			{
				// When BreakFromWait ended the loop the task is still running, so reconnecting
				// here would collect results too early.
				if (!breakWait)
				{
					// We need to Reconnect like it were second part of the state machine
					Reconnect(context);
				}
			}
		}

		[PermissionSet(SecurityAction.Demand, Name = "FullTrust")]
		private void Stop<T>(T context, CommandCancellationStatus interruptType, DoStopDelegate<T> doStopDelegate, bool backgroundMode)
			where T : IProtectedContext
		{
			lock (stopLock)
			{
				bool performStop = true;
				lock (stateLock)
				{
					// In foreground mode a repeat interrupt or abort in a state that already
					// matches is skipped, but the delegate still runs with performStop false, so
					// it waits and reconnects without sending the signal again.
					performStop = ShouldSkipStop(solverState, interruptType, backgroundMode) == false;

					if (performStop)
					{
						AssertInValidStateToStop(SolverState, interruptType, errorState);

						SolverState = SolverTaskStatus.Stopping;
					}
				}

				// This is set even when the stop is skipped; reconnect, sandbox output filtering
				// and exit code evaluation all read it afterwards.
				taskInterruptStatus = interruptType;

				// We don't want to lock the read lock and possibly deadlock things
				if (WaitAfterStartTask)
				{
					// With WaitAfterStartTask the thread in WaitForFinish holds classLock for the
					// whole solve, so taking classLock here would block until the solve ends;
					// signalling the event lets that thread do the stop instead.
					shouldStopForegroundTask.Set();
				}
				else
				{
					lock (classLock)
					{
						doStopDelegate(context, interruptType, performStop);
					}
				}
			}
		}

		private void DoStopWithoutLockBackground(IProtectedContext contextForCallbacks, CommandCancellationStatus interruptType, bool performStop)
		{
			if (!performStop)
			{
				// Background stop always passes performStop true, because ShouldSkipStop never
				// skips in background mode.
				throw new InvalidOperationException("performStop should never be false for this method.  This method is being misused if it is");
			}

			// "performStop = true" (shouldn't be false here)
			// "wait = false"
			DoStopWithoutLockWorker(contextForCallbacks, interruptType, false, true);
		}

		private void DoStopWithoutLock(IFullContext context, CommandCancellationStatus interruptType, bool performStop)
		{
			try
			{
				// "wait = true"
				DoStopWithoutLockWorker(context, interruptType, true, performStop);
			}
			// Enforces a strict Stop-Reconnect
			// All Stop calls that complete successfully get a Reconnect
			catch (Exception)
			{
				// Container is null once an earlier cleanup has already removed this task, so
				// there is nothing left to clean up.
				if (Container != null)
				{
					PerformReconnectCleanup(context, GetSolverTaskSandbox(), TryBindToPersistedTaskDataObject());
				}

				// Raw rethrow
				throw;
			}

			// Every stop that completes successfully is followed by a reconnect, and a failed stop
			// is cleaned up in the catch block, so a stopped task never stays registered.
			Reconnect(context, true);
		}

		private void DoStopWithoutLockWorker(IProtectedContext contextForCallbacks, CommandCancellationStatus interruptType, bool wait, bool performStop)
		{
			if (performStop)
			{
				lock (stateLock)
				{
					if (errorState || SolverState != SolverTaskStatus.Stopping)
					{
						throw new InvalidOperationException("Expected the SolverTask State to be Stopping, but was " + SolverState);
					}
				}

				// Abort stops inquiries and project enforcement at once; interrupt keeps them
				// running so output keeps being collected until reconnect.
				if (interruptType != CommandCancellationStatus.Interrupted)
				{
					// An interrupt keeps the inquiries and project events running;
					// reconnect stops all inquiries once the interrupt has completed
					StopInquireTimers();
					DisconnectProjectEvents();
				}
			}

			// This will throw if the Container containing the DataObject has been destroyed
			ISolvableDataObject solvableDataObject = CurrentContext.AsQueryContext.Project.TryBind<ISolvableDataObject>(Data.Solution);
			SolverTaskSandbox sandbox = GetSolverTaskSandbox();

			if (interruptType == CommandCancellationStatus.Aborted)
			{
				if (performStop)
				{
					solvableDataObject.OnTaskAborted(contextForCallbacks,
						this,
						sandbox
						);
					AbortTask(sandbox);
				}
				if (wait)
				{
					WaitForAbortToComplete();
				}
				if (performStop)
				{
					lock (stateLock)
					{
						SolverState = SolverTaskStatus.Aborted;
					}
				}
			}
			else if (interruptType == CommandCancellationStatus.Interrupted)
			{
				if (performStop)
				{
					solvableDataObject.OnTaskInterrupted(contextForCallbacks,
						this,
						sandbox
						);
					InterruptTask(sandbox);
				}
				if (wait)
				{
					WaitForInterruptToComplete();
				}
				if (performStop)
				{
					lock (stateLock)
					{
						SolverState = SolverTaskStatus.Interrupted;
					}
				}
			}
		}

		private ComponentSolveSettingsEntity GetComponentSolveSettingsEntity(
			ICanStartSolverTask startObject,
			SolverTaskStartTag startTag
			)
		{
			bool autoGet = true;
			if (startObject != null)
			{
				autoGet = startObject.AutoGetComponentSolveSettingsFromTaskContainer(this, startTag);
			}

			ComponentSolveSettingsEntity componentSolveSettingsEntity = null;
			if (autoGet)
			{
				// Default
				using (CurrentContext.AsQueryContext.ContainerReadLock(Container.ContainerReference))
				{
					IEnumerable<ComponentSolveSettingsEntity> solveSettingsEntities = Container.GetDataObjectsByType<ComponentSolveSettingsEntity>();

					// A null result returns before the user-supplied branch, so the derived
					// ValidateComponentSolveSettings receives a provider wrapping null.
					if (solveSettingsEntities == null)
					{
						return null;
					}
					foreach (ComponentSolveSettingsEntity entity in solveSettingsEntities)
					{
						// Null entries are ignored; finding a second non-null entry throws instead
						// of picking one of the two at random.
						if ((componentSolveSettingsEntity == null) && (entity != null))
						{
							componentSolveSettingsEntity = entity;
						}
						else if ((componentSolveSettingsEntity != null) && (entity != null))
						{
							throw new InvalidOperationException("Could not determine which ComponentSolveSettingsEntity to use because more than one exists");
						}
					}
				}
			}
			else
			{
				// User supplied
				if (startObject != null)
				{
					componentSolveSettingsEntity = startObject.GetComponentSolveSettingsEntity(this, startTag);
				}
			}

			return componentSolveSettingsEntity;
		}

		private SolverTaskSandbox GetSolverTaskSandbox()
		{
			using (CurrentContext.AsQueryContext.ContainerReadLock(Container.ContainerReference))
			{
				return GetSolverTaskSandboxNoContainerLock(true);
			}
		}

		private SolverTaskSandbox GetSolverTaskSandboxNoContainerLock(bool containerLocked)
		{
			return GetSingleDesignPointTaggedObjectForCurrentDesignPoint<SolverTaskSandbox>(Container, containerLocked);
		}

		private void CopyDataFromStartTag(SolverTaskStartTag startTag)
		{
			if (String.IsNullOrEmpty(startTag.WorkingDirectory))
			{
				throw new InvalidOperationException("startTag.WorkingDirectory");
			}

			workingDirectory = startTag.WorkingDirectory;
			persistedTaskData = startTag.PersistedTaskData;
			isRunningAsPartOfDesignPointUpdateViaRsm = startTag.IsRunningAsPartOfDesignPointUpdateViaRsm;
		}

		private void ConnectProjectEvents()
		{
			// Disconnecting first keeps the handlers attached at most once, because the TaskId
			// setter and Start can both connect.
			DisconnectProjectEvents();

			ConnectToFrameworkEventsForUpdateOperationEnforcement();
		}

		private void DisconnectProjectEvents()
		{
			DisconnectFromFrameworkEventsForUpdateOperationEnforcement();
		}

		/// <summary>
		/// The flag stops a second subscription, so one disconnect always removes every handler.
		/// </summary>
		private void ConnectToFrameworkEventsForUpdateOperationEnforcement()
		{
			if (!projectOperationEnforcementHooked)
			{
				CurrentContext.AsQueryContext.Project.EventSource.PersistenceStateChanging += EventSourcePersistenceStateChanging;

				if (UIManager.IsRunningInteractively)
				{
					UIManager.Instance.UIEventSource.ApplicationAboutToExit += UIEventSourceApplicationAboutToExit;
				}

				projectOperationEnforcementHooked = true;
			}
		}

		private void DisconnectFromFrameworkEventsForUpdateOperationEnforcement()
		{
			if (projectOperationEnforcementHooked)
			{
				CurrentContext.AsQueryContext.Project.EventSource.PersistenceStateChanging -= EventSourcePersistenceStateChanging;

				if (UIManager.IsRunningInteractively)
				{
					UIManager.Instance.UIEventSource.ApplicationAboutToExit -= UIEventSourceApplicationAboutToExit;
				}

				projectOperationEnforcementHooked = false;
			}
		}

		private void BlockProjectOperationBasedOnSolverTaskType()
		{
			if (IsAsyncSolverTask == false)
			{
				CurrentContext.AsQueryContext.Project.TryBind<ISolvableDataObject>(Data.Solution).ThrowApplicationBusyException();
			}
		}

		private void BlockProjectOperation()
		{
			CurrentContext.AsQueryContext.Project.TryBind<ISolvableDataObject>(Data.Solution).ThrowApplicationBusyException();
		}

		private SecCreationData HandleSecStartLogic(
			SolverTaskSecInformation secInputInformation,
			ISolutionSettingsEntityProvider componentSolveSettingsEntity,
			ICanStartSolverTask startObject,
			SolverTaskStartTag startTag,
			SolverTaskSandbox sandbox,
			bool containerLocked)
		{
			ExpertProperties expertProperties = BaseGetExpertPropertiesQuery.GetExpertPropertiesFromContainer(Container);
			ISecInputPopulator secInputPopulator = SecInputPopulatorFactory.CreateInputPopulator(secInputInformation.UadpInformation, RunMode);

			SecStartHandler secStartHandler = new SecStartHandler(this, sandbox, secInputPopulator, componentSolveSettingsEntity, expertProperties, RunMode);

			return secStartHandler.HandleSecStartLogic(
				secInputInformation,
				MergeSolverTaskSecPluginsWithAddins(secInputInformation.GeneralSecInformation),
				MergeSolverTaskSecBootstrapPluginsWithAddins(secInputInformation.GeneralSecInformation),
				startObject,
				startTag,
				containerLocked
			);
		}

		private void HandleSandboxExternalFileMapPostprocessing(
			SolverTaskSandboxInformation sandboxInformation,
			SandboxCreationData creationData,
			AddinSecInputWriter secInputWriter)
		{
			// Post-processing applies only when everything is sandboxed; the default postprocessor
			// needs the SEC input writer, which exists only when SEC is used.
			if (sandboxInformation.SandboxMode == SandboxMode.All)
			{
				// writer could be null here
				SolverTaskSandboxInformation useSandboxInformation = sandboxInformation;
				if (useSandboxInformation.UseDefaultExternalFileMapPostprocessor)
				{
					if (!UseSolverExecutionController)
					{
						throw new InvalidOperationException("The default ExternalFileMapPostprocessor requires that that SEC is used.");
					}
					useSandboxInformation = sandboxInformation.NewInformation(new AddExternalFileMapToSecInputPostprocessor(secInputWriter));
				}

				if (useSandboxInformation.ExternalFileMapPostprocessor != null && creationData.ExternalFileMap != null)
				{
					useSandboxInformation.ExternalFileMapPostprocessor.PostProcessExternalFileMap(creationData.ExternalFileMap);
				}
			}
		}

		private SecReconnectHandler HandleSecReconnectLogic(SolverTaskSandbox sandbox, ExpertProperties properties)
		{
			SecReconnectHandler secReconnectHandler = new SecReconnectHandler(sandbox, properties, ActiveData, taskInterruptStatus, invokedSecInterrupt);
			// The SEC handler may replace the interrupt status, and the sandbox filter and exit
			// code checks that follow use the new value.
			taskInterruptStatus = secReconnectHandler.HandleSecReconnectLogic();
			return secReconnectHandler;
		}

		private void DisposeActiveSolverTaskData()
		{
			if (activeSolverTaskData != null)
			{
				try
				{
					activeSolverTaskData.Dispose();
				}
				finally
				{
					activeSolverTaskData = null;
				}
			}
		}

		private void EnsureReconnectIsFromSameHost()
		{
			// A mismatch only publishes a warning; reconnect carries on.
			string machineName = Dns.GetHostName();
			if (Data.OriginalUpdateHostMachineName != machineName)
			{
				ErrorHelper.PublishWarningMessage(
					Message.Format("It appears that this update was initiated from a different host ({0}).  Reconnecting in this manner is unsupported and may result in an update failure.", Data.OriginalUpdateHostMachineName)
					);
			}
		}

		private void InquireFiles(string specialTag)
		{
			if (ActiveData == null)
			{
				throw new InvalidOperationException("Expected an instance of ActiveSolverTaskData to exist");
			}

			ActiveData.InquireFiles(specialTag, this);
		}

		private void StopActiveOperations()
		{
			if (ActiveData != null)
			{
				ActiveData.StopActiveOperations();
			}
		}

		private IEnumerable<string> MergeSolverTaskSecPluginsWithAddins(IProvideGeneralSecInformation generalSecInformation)
		{
			return ListOperations.Concatenate(generalSecInformation.SecPluginNames, AdditionalSecPlugins);
		}

		private IEnumerable<string> MergeSolverTaskSecBootstrapPluginsWithAddins(IProvideGeneralSecInformation generalSecInformation)
		{
			return ListOperations.Concatenate(generalSecInformation.SecBootstrapPluginNames, AdditionalSecBootstrapPlugins);
		}

		private void ReconnectStopInquireAndWaitForFinish(IFullContext context, SolverTaskSandbox sandbox)
		{
			uint waitCount = 0;
			// Polls at most ReconnectWaitTimeout times, sleeping WaitForFinishSleepTime ms each,
			// so the wait is capped at 100 x 100 ms = 10 seconds before reconnect gives up.
			while (IsRunning() && waitCount < ReconnectWaitTimeout)
			{
				waitCount++;
				Thread.Sleep(WaitForFinishSleepTime);
			}
			StopInquireTimers();
			FlushInquireProxyExceptions();
			if (ActiveData != null)
			{
				ActiveData.ShutdownSynchronizer();
			}

			// Both conditions are needed: a task that stopped exactly on the last poll has reached
			// the count but is no longer running, and must not be treated as a timeout.
			if (waitCount >= ReconnectWaitTimeout && IsRunning())
			{
				// Cleanup runs before the throw because the caller cannot reconnect to a task that
				// is still running, and the sandbox and task records would otherwise be left
				// behind.
				PerformReconnectCleanup(context, sandbox, TryBindToPersistedTaskDataObject());
				throw new InvalidOperationException("Reconnect timed out waiting for the SolverTask to finish running");
			}

			if (ActiveData != null)
			{
				ActiveData.ThrowInquireExceptionIfOneOccurred();
			}
		}

		private SecReconnectHandler ReconnectSec(SolverTaskSandbox sandbox, out UserReadableFailureException secFailureCauseException)
		{
			// If the sec failed to start at a user read-able for non-concealable reason it should not trump the solution
			// reconnect failing, but it should be reported to the user at the very end of reconnect
			secFailureCauseException = null;

			SecReconnectHandler secReconnectHandler = null;
			if (UseSolverExecutionController)
			{
				ExpertProperties expertProperties = BaseGetExpertPropertiesQuery.GetExpertPropertiesFromContainer(Container);
				try
				{
					secReconnectHandler = HandleSecReconnectLogic(sandbox, expertProperties);
				}
				catch (UserReadableFailureException ex)
				{
					// If the sec failed to start at a user read-able for non-concealable reason it should not trump the solution
					// reconnect failing, but it should be reported to the user at the very end of reconnect
					secFailureCauseException = ex;
				}
			}

			return secReconnectHandler;
		}

		private void ReconnectSandbox(SolverTaskSandbox sandbox)
		{
			// Sandbox hook invocation
			if (Data.SandboxHook != null)
			{
				ISandboxHookDataObject sandboxHook = CurrentContext.AsQueryContext.Project.Bind<ISandboxHookDataObject>(
					Data.SandboxHook
					);
				sandboxHook.BeforeReconnectSandbox(this, sandbox);
			}

			SandboxReconnectOutputFilter sandboxReconnectOutputFilter = SandboxReconnectOutputFilter.None;
			// After an abort only the cancel files are copied back out of the sandbox.
			if (taskInterruptStatus == CommandCancellationStatus.Aborted)
			{
				sandboxReconnectOutputFilter = SandboxReconnectOutputFilter.CancelFilesOnly;
			}
			sandbox.ReconnectSandbox(sandboxReconnectOutputFilter);
		}

		private void ThrowUpdateAbortedIfApplicableDuringReconnect()
		{
			if (taskInterruptStatus == CommandCancellationStatus.Aborted)
			{
				ThrowUpdateAbortedException(true);
			}
		}

		private void ThrowExceptionIfItShouldNotBeHidden(Exception reconnectException, bool callingFromStopCommand)
		{
			bool hideException = false;
			// Hidden only when an abort stop started the reconnect and the exception is the
			// concealable abort type raised by ThrowUpdateAbortedIfApplicableDuringReconnect.
			if(taskInterruptStatus == CommandCancellationStatus.Aborted && reconnectException is UserReadableConcealableDuringAbortUpdateFailureException)
			{
				// this is the abort update call
				if(callingFromStopCommand)
				{
					hideException = true;
				}
			}

			if(!hideException)
			{
				// Raw rethrow
				throw reconnectException;
			}
		}

		private void RebuildActiveDataObject()
		{
			SolverTaskSandbox sandbox = GetSingleDesignPointTaggedObjectForCurrentDesignPoint<SolverTaskSandbox>(Container);

			IInquireProxy inquireProxy = CreateInquireProxy();
			InquireFilesHelper inquireFilesHelper = new InquireFilesHelper(inquireProxy);
			FileInquirer fileInquirer = CreateFileInquirer(sandbox);
			activeSolverTaskData = new ActiveSolverTaskData(inquireProxy, inquireFilesHelper, fileInquirer, null);
		}

		private void EventSourcePersistenceStateChanging(object sender, PersistenceActionsEventArgs e)
		{
			switch (e.Action)
			{
				// Persistence actions are blocked only for foreground tasks, but opening a project
				// is blocked for every task type.
				case PersistenceActions.Saving:
				case PersistenceActions.Copying:
				case PersistenceActions.SaveAs:
				case PersistenceActions.Importing:
				case PersistenceActions.Archiving:
				{
					BlockProjectOperationBasedOnSolverTaskType();
					break;
				}
				default:
				{
					break;
				}
			}

			switch (e.Action)
			{
				case PersistenceActions.Opening:
				{
					BlockProjectOperation();
					break;
				}
				default:
				{
					break;
				}
			}
		}

		private void UIEventSourceApplicationAboutToExit(object sender, EventArgs e)
		{
			BlockProjectOperationBasedOnSolverTaskType();
		}

		#endregion

		#region Explicit Interface Implementations

		DataReference IDataModelObject.GetDataReference()
		{
			return GetDataReference();
		}

		#endregion
	}
}
