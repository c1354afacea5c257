namespace Melmedex.Addins.Infrastructure.Solving.Data {
    using Melmedex.Core.DataModel;
    using Melmedex.Core.DataModel.ProjectSystem;
    using System;
    using System.Collections.Generic;

    #region Entity:SolverRsmTask ---------------------------------
    /// <summary>
    /// This is a readonly API for the Entity.
    /// Used for reading the properties of the Entity.
    /// For reading and writing, use SolverRsmTaskEntityWriter.
    ///</summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
    public class SolverRsmTaskEntityReader
    {
        /// <summary>
        /// The EntityType string.
        ///</summary>
        public const string TypeString = "SolverRsmTask";
        
        /// <summary>
        /// Ref to the Entity DataReference
        ///</summary>
        protected readonly DataReference _entity;
        
        private readonly IReadDataModel _project;

        public SolverRsmTaskEntityReader(DataReference entityReference, IReadDataModel project)
        {
            if (entityReference.Type != TypeString)
                throw new ArgumentException("Expected entity of type SolverRsmTask, got " + entityReference.DataIdentifier, nameof(entityReference));

            _entity = entityReference;
            _project = project;
        }

        // Attributes

        public string StandaloneStatusQuery { get { return (string)_project.GetProperty(_entity, "StandaloneStatusQuery"); } }
        public string StandaloneResumeCommand { get { return (string)_project.GetProperty(_entity, "StandaloneResumeCommand"); } }
        public static string GetStandaloneStatusQuery(DataReference entity, IReadDataModel project)
        {
            return new SolverRsmTaskEntityReader(entity, project).StandaloneStatusQuery;
        }

        public static void SetStandaloneStatusQuery(DataReference entity, string StandaloneStatusQuery, Project project)
        {
            new SolverRsmTaskEntityWriter(entity, project).StandaloneStatusQuery = StandaloneStatusQuery;
        }
        public static string GetStandaloneResumeCommand(DataReference entity, IReadDataModel project)
        {
            return new SolverRsmTaskEntityReader(entity, project).StandaloneResumeCommand;
        }

        public static void SetStandaloneResumeCommand(DataReference entity, string StandaloneResumeCommand, Project project)
        {
            new SolverRsmTaskEntityWriter(entity, project).StandaloneResumeCommand = StandaloneResumeCommand;
        }
    }
    
    #endregion Entity:SolverRsmTask ---------------------------------
    
    #region Entity:SolverRsmTask ---------------------------------
    /// <summary>
    /// This is a writable API for the Entity.
    /// Used to read and write the properties of the Entity.
    ///</summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
    public class SolverRsmTaskEntityWriter : SolverRsmTaskEntityReader
    {
        private readonly Project _project;
        
        public SolverRsmTaskEntityWriter(DataReference entityReference, Project project) : base(entityReference, project)
        {
            _project = project;
        }
        
        public new string StandaloneStatusQuery { get { return base.StandaloneStatusQuery; } set { _project.SetProperties(_entity, new Dictionary<string, object>() { { "StandaloneStatusQuery", value} } ); } }
        public new string StandaloneResumeCommand { get { return base.StandaloneResumeCommand; } set { _project.SetProperties(_entity, new Dictionary<string, object>() { { "StandaloneResumeCommand", value} } ); } }
    }

    #endregion Entity:SolverRsmTask ---------------------------------
    
    #region Entity:SolverRsmTaskBlocking ---------------------------------
    /// <summary>
    /// This is a readonly API for the Entity.
    /// Used for reading the properties of the Entity.
    /// For reading and writing, use SolverRsmTaskBlockingEntityWriter.
    ///</summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
    public class SolverRsmTaskBlockingEntityReader
    {
        /// <summary>
        /// The EntityType string.
        ///</summary>
        public const string TypeString = "SolverRsmTaskBlocking";
        
        /// <summary>
        /// Ref to the Entity DataReference
        ///</summary>
        protected readonly DataReference _entity;
        
        private readonly IReadDataModel _project;

        public SolverRsmTaskBlockingEntityReader(DataReference entityReference, IReadDataModel project)
        {
            if (entityReference.Type != TypeString)
                throw new ArgumentException("Expected entity of type SolverRsmTaskBlocking, got " + entityReference.DataIdentifier, nameof(entityReference));

            _entity = entityReference;
            _project = project;
        }
    }
    
    #endregion Entity:SolverRsmTaskBlocking ---------------------------------
    
    #region Entity:SolverRsmTaskBlocking ---------------------------------
    /// <summary>
    /// This is a writable API for the Entity.
    /// Used to read and write the properties of the Entity.
    ///</summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
    public class SolverRsmTaskBlockingEntityWriter : SolverRsmTaskBlockingEntityReader
    {
        private readonly Project _project;
        
        public SolverRsmTaskBlockingEntityWriter(DataReference entityReference, Project project) : base(entityReference, project)
        {
            _project = project;
        }
    }

    #endregion Entity:SolverRsmTaskBlocking ---------------------------------
    
    #region Entity:SolverTask ---------------------------------
    /// <summary>
    /// This is a readonly API for the Entity.
    /// Used for reading the properties of the Entity.
    /// For reading and writing, use SolverTaskEntityWriter.
    ///</summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
    public class SolverTaskEntityReader
    {
        /// <summary>
        /// The EntityType string.
        ///</summary>
        public const string TypeString = "SolverTask";
        
        /// <summary>
        /// Ref to the Entity DataReference
        ///</summary>
        protected readonly DataReference _entity;
        
        private readonly IReadDataModel _project;

        public SolverTaskEntityReader(DataReference entityReference, IReadDataModel project)
        {
            if (entityReference.Type != TypeString)
                throw new ArgumentException("Expected entity of type SolverTask, got " + entityReference.DataIdentifier, nameof(entityReference));

            _entity = entityReference;
            _project = project;
        }

        // Attributes

        public object RunMode { get { return _project.GetProperty(_entity, "RunMode"); } }
        public string WorkingDirectory { get { return (string)_project.GetProperty(_entity, "WorkingDirectory"); } }
        public string TaskId { get { return (string)_project.GetProperty(_entity, "TaskId"); } }
        public DataReference PersistedTaskData { get { return (DataReference)_project.GetProperty(_entity, "PersistedTaskData"); } }
        public DataReference SolverTaskDataDataReference { get { return (DataReference)_project.GetProperty(_entity, "SolverTaskDataDataReference"); } }
        public object SolverState { get { return _project.GetProperty(_entity, "SolverState"); } }
        public bool IsRunningAsPartOfDesignPointUpdateViaRsm { get { return (bool)_project.GetProperty(_entity, "IsRunningAsPartOfDesignPointUpdateViaRsm"); } }
        public static object GetRunMode(DataReference entity, IReadDataModel project)
        {
            return new SolverTaskEntityReader(entity, project).RunMode;
        }

        public static void SetRunMode(DataReference entity, object RunMode, Project project)
        {
            new SolverTaskEntityWriter(entity, project).RunMode = RunMode;
        }
        public static string GetWorkingDirectory(DataReference entity, IReadDataModel project)
        {
            return new SolverTaskEntityReader(entity, project).WorkingDirectory;
        }

        public static void SetWorkingDirectory(DataReference entity, string WorkingDirectory, Project project)
        {
            new SolverTaskEntityWriter(entity, project).WorkingDirectory = WorkingDirectory;
        }
        public static string GetTaskId(DataReference entity, IReadDataModel project)
        {
            return new SolverTaskEntityReader(entity, project).TaskId;
        }

        public static void SetTaskId(DataReference entity, string TaskId, Project project)
        {
            new SolverTaskEntityWriter(entity, project).TaskId = TaskId;
        }
        public static DataReference GetPersistedTaskData(DataReference entity, IReadDataModel project)
        {
            return new SolverTaskEntityReader(entity, project).PersistedTaskData;
        }

        public static void SetPersistedTaskData(DataReference entity, DataReference PersistedTaskData, Project project)
        {
            new SolverTaskEntityWriter(entity, project).PersistedTaskData = PersistedTaskData;
        }
        public static DataReference GetSolverTaskDataDataReference(DataReference entity, IReadDataModel project)
        {
            return new SolverTaskEntityReader(entity, project).SolverTaskDataDataReference;
        }

        public static void SetSolverTaskDataDataReference(DataReference entity, DataReference SolverTaskDataDataReference, Project project)
        {
            new SolverTaskEntityWriter(entity, project).SolverTaskDataDataReference = SolverTaskDataDataReference;
        }
        public static object GetSolverState(DataReference entity, IReadDataModel project)
        {
            return new SolverTaskEntityReader(entity, project).SolverState;
        }

        public static void SetSolverState(DataReference entity, object SolverState, Project project)
        {
            new SolverTaskEntityWriter(entity, project).SolverState = SolverState;
        }
        public static bool GetIsRunningAsPartOfDesignPointUpdateViaRsm(DataReference entity, IReadDataModel project)
        {
            return new SolverTaskEntityReader(entity, project).IsRunningAsPartOfDesignPointUpdateViaRsm;
        }

        public static void SetIsRunningAsPartOfDesignPointUpdateViaRsm(DataReference entity, bool IsRunningAsPartOfDesignPointUpdateViaRsm, Project project)
        {
            new SolverTaskEntityWriter(entity, project).IsRunningAsPartOfDesignPointUpdateViaRsm = IsRunningAsPartOfDesignPointUpdateViaRsm;
        }
    }
    
    #endregion Entity:SolverTask ---------------------------------
    
    #region Entity:SolverTask ---------------------------------
    /// <summary>
    /// This is a writable API for the Entity.
    /// Used to read and write the properties of the Entity.
    ///</summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
    public class SolverTaskEntityWriter : SolverTaskEntityReader
    {
        private readonly Project _project;
        
        public SolverTaskEntityWriter(DataReference entityReference, Project project) : base(entityReference, project)
        {
            _project = project;
        }
        
        public new object RunMode { get { return base.RunMode; } set { _project.SetProperties(_entity, new Dictionary<string, object>() { { "RunMode", value} } ); } }
        public new string WorkingDirectory { get { return base.WorkingDirectory; } set { _project.SetProperties(_entity, new Dictionary<string, object>() { { "WorkingDirectory", value} } ); } }
        public new string TaskId { get { return base.TaskId; } set { _project.SetProperties(_entity, new Dictionary<string, object>() { { "TaskId", value} } ); } }
        public new DataReference PersistedTaskData { get { return base.PersistedTaskData; } set { _project.SetProperties(_entity, new Dictionary<string, object>() { { "PersistedTaskData", value} } ); } }
        public new DataReference SolverTaskDataDataReference { get { return base.SolverTaskDataDataReference; } set { _project.SetProperties(_entity, new Dictionary<string, object>() { { "SolverTaskDataDataReference", value} } ); } }
        public new object SolverState { get { return base.SolverState; } set { _project.SetProperties(_entity, new Dictionary<string, object>() { { "SolverState", value} } ); } }
        public new bool IsRunningAsPartOfDesignPointUpdateViaRsm { get { return base.IsRunningAsPartOfDesignPointUpdateViaRsm; } set { _project.SetProperties(_entity, new Dictionary<string, object>() { { "IsRunningAsPartOfDesignPointUpdateViaRsm", value} } ); } }
    }

    #endregion Entity:SolverTask ---------------------------------
    
    #region Entity:SolverTaskData ---------------------------------
    /// <summary>
    /// This is a readonly API for the Entity.
    /// Used for reading the properties of the Entity.
    /// For reading and writing, use SolverTaskDataEntityWriter.
    ///</summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
    public class SolverTaskDataEntityReader
    {
        /// <summary>
        /// The EntityType string.
        ///</summary>
        public const string TypeString = "SolverTaskData";
        
        /// <summary>
        /// Ref to the Entity DataReference
        ///</summary>
        protected readonly DataReference _entity;
        
        private readonly IReadDataModel _project;

        public SolverTaskDataEntityReader(DataReference entityReference, IReadDataModel project)
        {
            if (entityReference.Type != TypeString)
                throw new ArgumentException("Expected entity of type SolverTaskData, got " + entityReference.DataIdentifier, nameof(entityReference));

            _entity = entityReference;
            _project = project;
        }

        // Attributes

        public DataReference Solution { get { return (DataReference)_project.GetProperty(_entity, "Solution"); } }
        public DataReference SandboxHook { get { return (DataReference)_project.GetProperty(_entity, "SandboxHook"); } }
        public bool UseSolverExecutionController { get { return (bool)_project.GetProperty(_entity, "UseSolverExecutionController"); } }
        public string OriginalUpdateHostMachineName { get { return (string)_project.GetProperty(_entity, "OriginalUpdateHostMachineName"); } }
        public static DataReference GetSolution(DataReference entity, IReadDataModel project)
        {
            return new SolverTaskDataEntityReader(entity, project).Solution;
        }

        public static void SetSolution(DataReference entity, DataReference Solution, Project project)
        {
            new SolverTaskDataEntityWriter(entity, project).Solution = Solution;
        }
        public static DataReference GetSandboxHook(DataReference entity, IReadDataModel project)
        {
            return new SolverTaskDataEntityReader(entity, project).SandboxHook;
        }

        public static void SetSandboxHook(DataReference entity, DataReference SandboxHook, Project project)
        {
            new SolverTaskDataEntityWriter(entity, project).SandboxHook = SandboxHook;
        }
        public static bool GetUseSolverExecutionController(DataReference entity, IReadDataModel project)
        {
            return new SolverTaskDataEntityReader(entity, project).UseSolverExecutionController;
        }

        public static void SetUseSolverExecutionController(DataReference entity, bool UseSolverExecutionController, Project project)
        {
            new SolverTaskDataEntityWriter(entity, project).UseSolverExecutionController = UseSolverExecutionController;
        }
        public static string GetOriginalUpdateHostMachineName(DataReference entity, IReadDataModel project)
        {
            return new SolverTaskDataEntityReader(entity, project).OriginalUpdateHostMachineName;
        }

        public static void SetOriginalUpdateHostMachineName(DataReference entity, string OriginalUpdateHostMachineName, Project project)
        {
            new SolverTaskDataEntityWriter(entity, project).OriginalUpdateHostMachineName = OriginalUpdateHostMachineName;
        }
    }
    
    #endregion Entity:SolverTaskData ---------------------------------
    
    #region Entity:SolverTaskData ---------------------------------
    /// <summary>
    /// This is a writable API for the Entity.
    /// Used to read and write the properties of the Entity.
    ///</summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
    public class SolverTaskDataEntityWriter : SolverTaskDataEntityReader
    {
        private readonly Project _project;
        
        public SolverTaskDataEntityWriter(DataReference entityReference, Project project) : base(entityReference, project)
        {
            _project = project;
        }
        
        public new DataReference Solution { get { return base.Solution; } set { _project.SetProperties(_entity, new Dictionary<string, object>() { { "Solution", value} } ); } }
        public new DataReference SandboxHook { get { return base.SandboxHook; } set { _project.SetProperties(_entity, new Dictionary<string, object>() { { "SandboxHook", value} } ); } }
        public new bool UseSolverExecutionController { get { return base.UseSolverExecutionController; } set { _project.SetProperties(_entity, new Dictionary<string, object>() { { "UseSolverExecutionController", value} } ); } }
        public new string OriginalUpdateHostMachineName { get { return base.OriginalUpdateHostMachineName; } set { _project.SetProperties(_entity, new Dictionary<string, object>() { { "OriginalUpdateHostMachineName", value} } ); } }
    }

    #endregion Entity:SolverTaskData ---------------------------------
    
    #region Entity:SolverTaskSandbox ---------------------------------
    /// <summary>
    /// This is a readonly API for the Entity.
    /// Used for reading the properties of the Entity.
    /// For reading and writing, use SolverTaskSandboxEntityWriter.
    ///</summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
    public class SolverTaskSandboxEntityReader
    {
        /// <summary>
        /// The EntityType string.
        ///</summary>
        public const string TypeString = "SolverTaskSandbox";
        
        /// <summary>
        /// Ref to the Entity DataReference
        ///</summary>
        protected readonly DataReference _entity;
        
        private readonly IReadDataModel _project;

        public SolverTaskSandboxEntityReader(DataReference entityReference, IReadDataModel project)
        {
            if (entityReference.Type != TypeString)
                throw new ArgumentException("Expected entity of type SolverTaskSandbox, got " + entityReference.DataIdentifier, nameof(entityReference));

            _entity = entityReference;
            _project = project;
        }

        // Attributes

        public DataReference DataReferenceForSandboxedObject { get { return (DataReference)_project.GetProperty(_entity, "DataReferenceForSandboxedObject"); } }
        public string WorkingDirectory { get { return (string)_project.GetProperty(_entity, "WorkingDirectory"); } }
        public object InputStorageCollection { get { return _project.GetProperty(_entity, "InputStorageCollection"); } }
        public object OutputStorageCollection { get { return _project.GetProperty(_entity, "OutputStorageCollection"); } }
        public object OutputExclusionStorageCollection { get { return _project.GetProperty(_entity, "OutputExclusionStorageCollection"); } }
        public object SynchronizeStorageCollection { get { return _project.GetProperty(_entity, "SynchronizeStorageCollection"); } }
        public object SandboxMode { get { return _project.GetProperty(_entity, "SandboxMode"); } }
        public object CurrentState { get { return _project.GetProperty(_entity, "CurrentState"); } }
        public static DataReference GetDataReferenceForSandboxedObject(DataReference entity, IReadDataModel project)
        {
            return new SolverTaskSandboxEntityReader(entity, project).DataReferenceForSandboxedObject;
        }

        public static void SetDataReferenceForSandboxedObject(DataReference entity, DataReference DataReferenceForSandboxedObject, Project project)
        {
            new SolverTaskSandboxEntityWriter(entity, project).DataReferenceForSandboxedObject = DataReferenceForSandboxedObject;
        }
        public static string GetWorkingDirectory(DataReference entity, IReadDataModel project)
        {
            return new SolverTaskSandboxEntityReader(entity, project).WorkingDirectory;
        }

        public static void SetWorkingDirectory(DataReference entity, string WorkingDirectory, Project project)
        {
            new SolverTaskSandboxEntityWriter(entity, project).WorkingDirectory = WorkingDirectory;
        }
        public static object GetInputStorageCollection(DataReference entity, IReadDataModel project)
        {
            return new SolverTaskSandboxEntityReader(entity, project).InputStorageCollection;
        }

        public static void SetInputStorageCollection(DataReference entity, object InputStorageCollection, Project project)
        {
            new SolverTaskSandboxEntityWriter(entity, project).InputStorageCollection = InputStorageCollection;
        }
        public static object GetOutputStorageCollection(DataReference entity, IReadDataModel project)
        {
            return new SolverTaskSandboxEntityReader(entity, project).OutputStorageCollection;
        }

        public static void SetOutputStorageCollection(DataReference entity, object OutputStorageCollection, Project project)
        {
            new SolverTaskSandboxEntityWriter(entity, project).OutputStorageCollection = OutputStorageCollection;
        }
        public static object GetOutputExclusionStorageCollection(DataReference entity, IReadDataModel project)
        {
            return new SolverTaskSandboxEntityReader(entity, project).OutputExclusionStorageCollection;
        }

        public static void SetOutputExclusionStorageCollection(DataReference entity, object OutputExclusionStorageCollection, Project project)
        {
            new SolverTaskSandboxEntityWriter(entity, project).OutputExclusionStorageCollection = OutputExclusionStorageCollection;
        }
        public static object GetSynchronizeStorageCollection(DataReference entity, IReadDataModel project)
        {
            return new SolverTaskSandboxEntityReader(entity, project).SynchronizeStorageCollection;
        }

        public static void SetSynchronizeStorageCollection(DataReference entity, object SynchronizeStorageCollection, Project project)
        {
            new SolverTaskSandboxEntityWriter(entity, project).SynchronizeStorageCollection = SynchronizeStorageCollection;
        }
        public static object GetSandboxMode(DataReference entity, IReadDataModel project)
        {
            return new SolverTaskSandboxEntityReader(entity, project).SandboxMode;
        }

        public static void SetSandboxMode(DataReference entity, object SandboxMode, Project project)
        {
            new SolverTaskSandboxEntityWriter(entity, project).SandboxMode = SandboxMode;
        }
        public static object GetCurrentState(DataReference entity, IReadDataModel project)
        {
            return new SolverTaskSandboxEntityReader(entity, project).CurrentState;
        }

        public static void SetCurrentState(DataReference entity, object CurrentState, Project project)
        {
            new SolverTaskSandboxEntityWriter(entity, project).CurrentState = CurrentState;
        }
    }
    
    #endregion Entity:SolverTaskSandbox ---------------------------------
    
    #region Entity:SolverTaskSandbox ---------------------------------
    /// <summary>
    /// This is a writable API for the Entity.
    /// Used to read and write the properties of the Entity.
    ///</summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
    public class SolverTaskSandboxEntityWriter : SolverTaskSandboxEntityReader
    {
        private readonly Project _project;
        
        public SolverTaskSandboxEntityWriter(DataReference entityReference, Project project) : base(entityReference, project)
        {
            _project = project;
        }
        
        public new DataReference DataReferenceForSandboxedObject { get { return base.DataReferenceForSandboxedObject; } set { _project.SetProperties(_entity, new Dictionary<string, object>() { { "DataReferenceForSandboxedObject", value} } ); } }
        public new string WorkingDirectory { get { return base.WorkingDirectory; } set { _project.SetProperties(_entity, new Dictionary<string, object>() { { "WorkingDirectory", value} } ); } }
        public new object InputStorageCollection { get { return base.InputStorageCollection; } set { _project.SetProperties(_entity, new Dictionary<string, object>() { { "InputStorageCollection", value} } ); } }
        public new object OutputStorageCollection { get { return base.OutputStorageCollection; } set { _project.SetProperties(_entity, new Dictionary<string, object>() { { "OutputStorageCollection", value} } ); } }
        public new object OutputExclusionStorageCollection { get { return base.OutputExclusionStorageCollection; } set { _project.SetProperties(_entity, new Dictionary<string, object>() { { "OutputExclusionStorageCollection", value} } ); } }
        public new object SynchronizeStorageCollection { get { return base.SynchronizeStorageCollection; } set { _project.SetProperties(_entity, new Dictionary<string, object>() { { "SynchronizeStorageCollection", value} } ); } }
        public new object SandboxMode { get { return base.SandboxMode; } set { _project.SetProperties(_entity, new Dictionary<string, object>() { { "SandboxMode", value} } ); } }
        public new object CurrentState { get { return base.CurrentState; } set { _project.SetProperties(_entity, new Dictionary<string, object>() { { "CurrentState", value} } ); } }
    }

    #endregion Entity:SolverTaskSandbox ---------------------------------
    
    #region Entity:TaskDirectoryStorage ---------------------------------
    /// <summary>
    /// This is a readonly API for the Entity.
    /// Used for reading the properties of the Entity.
    /// For reading and writing, use TaskDirectoryStorageEntityWriter.
    ///</summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
    public class TaskDirectoryStorageEntityReader
    {
        /// <summary>
        /// The EntityType string.
        ///</summary>
        public const string TypeString = "TaskDirectoryStorage";
        
        /// <summary>
        /// Ref to the Entity DataReference
        ///</summary>
        protected readonly DataReference _entity;
        
        private readonly IReadDataModel _project;

        public TaskDirectoryStorageEntityReader(DataReference entityReference, IReadDataModel project)
        {
            if (entityReference.Type != TypeString)
                throw new ArgumentException("Expected entity of type TaskDirectoryStorage, got " + entityReference.DataIdentifier, nameof(entityReference));

            _entity = entityReference;
            _project = project;
        }
    }
    
    #endregion Entity:TaskDirectoryStorage ---------------------------------
    
    #region Entity:TaskDirectoryStorage ---------------------------------
    /// <summary>
    /// This is a writable API for the Entity.
    /// Used to read and write the properties of the Entity.
    ///</summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
    public class TaskDirectoryStorageEntityWriter : TaskDirectoryStorageEntityReader
    {
        private readonly Project _project;
        
        public TaskDirectoryStorageEntityWriter(DataReference entityReference, Project project) : base(entityReference, project)
        {
            _project = project;
        }
    }

    #endregion Entity:TaskDirectoryStorage ---------------------------------
}
