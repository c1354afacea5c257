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
    public abstract class PersistedTaskData : DesignPointTaggedDataObject, Interfaces.IDataModelObject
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
        DataReference Interfaces.IDataModelObject.GetDataReference()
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
