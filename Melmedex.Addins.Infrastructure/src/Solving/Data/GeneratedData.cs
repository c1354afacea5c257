namespace Melmedex.Addins.Infrastructure.Solving.Data
{
	[Melmedex.Core.DataModel.DataEntity("TaskDirectoryInfo", Exposure = Melmedex.Core.DataSpecs.ExposureLevel.AddinOnly, Usage = Melmedex.Core.DataSpecs.SpecUsage.LocalCode)]
	public class TaskDirectoryStorage : global::Melmedex.Addins.Infrastructure.Solving.Data.TaskFileStorage
	{
		const string EntityName = "TaskDirectoryInfo";

		public TaskDirectoryStorage(global::Melmedex.Core.DataModel.DataObjects.DataObjectContainer container) : base(container) { }

		public TaskDirectoryStorage(string name, global::Melmedex.Core.DataModel.DataObjects.DataObjectContainer container) : base(name, container) { }

		internal TaskDirectoryStorage(global::Melmedex.Addins.Infrastructure.Interfaces.IOwnWorkingDirectory owner, global::Melmedex.Addins.Infrastructure.Solving.Sandboxing.TaskFiles.TaskDirectoryInfo taskInfo)
			: this(EntityName, owner, taskInfo) { }

		protected TaskDirectoryStorage(string entityName, global::Melmedex.Addins.Infrastructure.Interfaces.IOwnWorkingDirectory owner, global::Melmedex.Addins.Infrastructure.Solving.Sandboxing.TaskFiles.TaskDirectoryInfo taskInfo) : base(entityName, owner, taskInfo) { }
		internal override global::Melmedex.Addins.Infrastructure.Solving.Sandboxing.TaskFiles.TaskFileInfo GenerateTaskFileInfo(global::Melmedex.Addins.Infrastructure.Interfaces.IOwnWorkingDirectory workingDirectory)
		{
			return global::Melmedex.Addins.Infrastructure.Solving.Sandboxing.TaskFiles.TaskInfoFactory.InternalCreateTaskDirectoryInfoFromStorage(workingDirectory, this); 
		}

	}

	[Melmedex.Core.DataModel.DataEntity("TaskFileInfo", Exposure = Melmedex.Core.DataSpecs.ExposureLevel.AddinOnly, Usage = Melmedex.Core.DataSpecs.SpecUsage.LocalCode)]
	public class TaskFileStorage : global::Melmedex.Core.DataModel.DataObjects.DataObject
	{
		private const string EntityName = "TaskFileInfo";

		public TaskFileStorage(global::Melmedex.Core.DataModel.DataObjects.DataObjectContainer container) : base(container) {}

		public TaskFileStorage(string name, global::Melmedex.Core.DataModel.DataObjects.DataObjectContainer container) : base(name, container) { }

		internal TaskFileStorage(global::Melmedex.Addins.Infrastructure.Interfaces.IOwnWorkingDirectory owner,
			global::Melmedex.Addins.Infrastructure.Solving.Sandboxing.TaskFiles.TaskFileInfo taskInfo) : this(EntityName, owner, taskInfo)
		{ }

		protected TaskFileStorage(string entityName,
			global::Melmedex.Addins.Infrastructure.Interfaces.IOwnWorkingDirectory owner,
			global::Melmedex.Addins.Infrastructure.Solving.Sandboxing.TaskFiles.TaskFileInfo taskInfo) : base(entityName, owner.Container)
		{
			name = taskInfo.FileName;
			fileType = taskInfo.FileType;
			originalType = taskInfo.GetType().ToString();

			if (taskInfo.InquireFileInfo != null)
			{
				pollingInterval = taskInfo.InquireFileInfo.PollingIntervalInSeconds;
				specialTag = taskInfo.InquireFileInfo.SpecialTag;
			}
			else
			{
				pollingInterval = 0;
				specialTag = string.Empty;
			}
		}

		private string name;
		[global::Melmedex.Core.DataSpecs.Spec(Access = global::Melmedex.Core.DataSpecs.SpecAccess.Standard)]
		public string FileName
		{
			get { return name; }
			set { name = value; }
		}

		private string specialTag;
		[global::Melmedex.Core.DataSpecs.Spec(Access = global::Melmedex.Core.DataSpecs.SpecAccess.Standard)]
		public string SpecialTag
		{
			get { return specialTag; }
			set { specialTag = value; }
		}

		private string originalType;
		[global::Melmedex.Core.DataSpecs.Spec(Access = global::Melmedex.Core.DataSpecs.SpecAccess.Standard)]
		public string OriginalType
		{
			get { return originalType; }
			set { originalType = value; }
		}

		private int pollingInterval;
		[global::Melmedex.Core.DataSpecs.Spec(Access = global::Melmedex.Core.DataSpecs.SpecAccess.Standard)]
		public int PollingInterval
		{
			get { return pollingInterval; }
			set { pollingInterval = value; }
		}

		private global::Melmedex.JobManager.FileType fileType;
		[global::Melmedex.Core.DataSpecs.Spec(Access = global::Melmedex.Core.DataSpecs.SpecAccess.Standard)]
		public global::Melmedex.JobManager.FileType FileType
		{
			get { return fileType; }
			set { fileType = value; }
		}

		internal virtual global::Melmedex.Addins.Infrastructure.Solving.Sandboxing.TaskFiles.TaskFileInfo GenerateTaskFileInfo(global::Melmedex.Addins.Infrastructure.Interfaces.IOwnWorkingDirectory workingDirectory)
		{
			return global::Melmedex.Addins.Infrastructure.Solving.Sandboxing.TaskFiles.TaskInfoFactory.InternalCreateTaskFileInfoFromStorage(workingDirectory, this);
		}
	}

	[System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
	public class ComponentSolveSettingsForAddinEntityReader
	{
		public const string TypeString = "ComponentSolveSettingsForAddin";
		protected readonly global::Melmedex.Core.DataModel.DataReference _entity;
		private readonly global::Melmedex.Core.DataModel.ProjectSystem.IReadDataModel _project;

		public ComponentSolveSettingsForAddinEntityReader(global::Melmedex.Core.DataModel.DataReference entityReference, global::Melmedex.Core.DataModel.ProjectSystem.IReadDataModel project)
		{
			if (entityReference.Type != TypeString)
			{
				throw new System.ArgumentException("entityReference", "Expected entity of type ComponentSolveSettingsForAddin, got " + entityReference.DataIdentifier);
			}
			_entity = entityReference;
			_project = project;
		}
	}

	[System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
	public class ExpertPropertiesEntityReader
	{
		public const string TypeString = "ExpertProperties";
		protected readonly global::Melmedex.Core.DataModel.DataReference _entity;
		private readonly global::Melmedex.Core.DataModel.ProjectSystem.IReadDataModel _project;

		public ExpertPropertiesEntityReader(global::Melmedex.Core.DataModel.DataReference entityReference, global::Melmedex.Core.DataModel.ProjectSystem.IReadDataModel project)
		{
			if (entityReference.Type != TypeString)
			{
				throw new System.ArgumentException("entityReference", "Expected entity of type ExpertProperties, got " + entityReference.DataIdentifier);
			}
			_entity = entityReference;
			_project = project;
		}

		public string ImportantNote
		{
			get
			{
				return (string) _project.GetProperty(_entity, "ImportantNote");
			}
		}

		public string ExpertPropertiesString
		{
			get
			{
				return (string) _project.GetProperty(_entity, "ExpertPropertiesString");
			}
		}

		public bool EnableDebug
		{
			get
			{
				return (bool) _project.GetProperty(_entity, "EnableDebug");
			}
		}

		public bool EnableValidation
		{
			get
			{
				return (bool) _project.GetProperty(_entity, "EnableValidation");
			}
		}

		public bool EnableTesting
		{
			get
			{
				return (bool) _project.GetProperty(_entity, "EnableTesting");
			}
		}

		public bool EnableErrorReporting
		{
			get
			{
				return (bool) _project.GetProperty(_entity, "EnableErrorReporting");
			}
		}

		public bool EnableWarningReporting
		{
			get
			{
				return (bool) _project.GetProperty(_entity, "EnableWarningReporting");
			}
		}

		public bool EnableInfoReporting
		{
			get
			{
				return (bool) _project.GetProperty(_entity, "EnableInfoReporting");
			}
		}

		public bool EnableFileBasedCommunication
		{
			get
			{
				return (bool) _project.GetProperty(_entity, "EnableFileBasedCommunication");
			}
		}

		public bool EnableSocketCommunication
		{
			get
			{
				return (bool) _project.GetProperty(_entity, "EnableSocketCommunication");
			}
		}

		public bool EnableFailureCauseReporting
		{
			get
			{
				return (bool) _project.GetProperty(_entity, "EnableFailureCauseReporting");
			}
		}

		public static string GetImportantNote(global::Melmedex.Core.DataModel.DataReference entity, global::Melmedex.Core.DataModel.ProjectSystem.IReadDataModel project)
		{
			return new ExpertPropertiesEntityReader(entity, project).ImportantNote;
		}

		public static void SetImportantNote(global::Melmedex.Core.DataModel.DataReference entity, string ImportantNote, global::Melmedex.Core.DataModel.ProjectSystem.Project project)
		{
			new ExpertPropertiesEntityWriter(entity, project).ImportantNote = ImportantNote;
		}

		public static string GetExpertPropertiesString(global::Melmedex.Core.DataModel.DataReference entity, global::Melmedex.Core.DataModel.ProjectSystem.IReadDataModel project)
		{
			return new ExpertPropertiesEntityReader(entity, project).ExpertPropertiesString;
		}

		public static void SetExpertPropertiesString(global::Melmedex.Core.DataModel.DataReference entity, string ExpertPropertiesString, global::Melmedex.Core.DataModel.ProjectSystem.Project project)
		{
			new ExpertPropertiesEntityWriter(entity, project).ExpertPropertiesString = ExpertPropertiesString;
		}

		public static bool GetEnableDebug(global::Melmedex.Core.DataModel.DataReference entity, global::Melmedex.Core.DataModel.ProjectSystem.IReadDataModel project)
		{
			return new ExpertPropertiesEntityReader(entity, project).EnableDebug;
		}

		public static void SetEnableDebug(global::Melmedex.Core.DataModel.DataReference entity, bool EnableDebug, global::Melmedex.Core.DataModel.ProjectSystem.Project project)
		{
			new ExpertPropertiesEntityWriter(entity, project).EnableDebug = EnableDebug;
		}

		public static bool GetEnableValidation(global::Melmedex.Core.DataModel.DataReference entity, global::Melmedex.Core.DataModel.ProjectSystem.IReadDataModel project)
		{
			return new ExpertPropertiesEntityReader(entity, project).EnableValidation;
		}

		public static void SetEnableValidation(global::Melmedex.Core.DataModel.DataReference entity, bool EnableValidation, global::Melmedex.Core.DataModel.ProjectSystem.Project project)
		{
			new ExpertPropertiesEntityWriter(entity, project).EnableValidation = EnableValidation;
		}

		public static bool GetEnableTesting(global::Melmedex.Core.DataModel.DataReference entity, global::Melmedex.Core.DataModel.ProjectSystem.IReadDataModel project)
		{
			return new ExpertPropertiesEntityReader(entity, project).EnableTesting;
		}

		public static void SetEnableTesting(global::Melmedex.Core.DataModel.DataReference entity, bool EnableTesting, global::Melmedex.Core.DataModel.ProjectSystem.Project project)
		{
			new ExpertPropertiesEntityWriter(entity, project).EnableTesting = EnableTesting;
		}

		public static bool GetEnableErrorReporting(global::Melmedex.Core.DataModel.DataReference entity, global::Melmedex.Core.DataModel.ProjectSystem.IReadDataModel project)
		{
			return new ExpertPropertiesEntityReader(entity, project).EnableErrorReporting;
		}

		public static void SetEnableErrorReporting(global::Melmedex.Core.DataModel.DataReference entity, bool EnableErrorReporting, global::Melmedex.Core.DataModel.ProjectSystem.Project project)
		{
			new ExpertPropertiesEntityWriter(entity, project).EnableErrorReporting = EnableErrorReporting;
		}

		public static bool GetEnableWarningReporting(global::Melmedex.Core.DataModel.DataReference entity, global::Melmedex.Core.DataModel.ProjectSystem.IReadDataModel project)
		{
			return new ExpertPropertiesEntityReader(entity, project).EnableWarningReporting;
		}

		public static void SetEnableWarningReporting(global::Melmedex.Core.DataModel.DataReference entity, bool EnableWarningReporting, global::Melmedex.Core.DataModel.ProjectSystem.Project project)
		{
			new ExpertPropertiesEntityWriter(entity, project).EnableWarningReporting = EnableWarningReporting;
		}

		public static bool GetEnableInfoReporting(global::Melmedex.Core.DataModel.DataReference entity, global::Melmedex.Core.DataModel.ProjectSystem.IReadDataModel project)
		{
			return new ExpertPropertiesEntityReader(entity, project).EnableInfoReporting;
		}

		public static void SetEnableInfoReporting(global::Melmedex.Core.DataModel.DataReference entity, bool EnableInfoReporting, global::Melmedex.Core.DataModel.ProjectSystem.Project project)
		{
			new ExpertPropertiesEntityWriter(entity, project).EnableInfoReporting = EnableInfoReporting;
		}

		public static bool GetEnableFileBasedCommunication(global::Melmedex.Core.DataModel.DataReference entity, global::Melmedex.Core.DataModel.ProjectSystem.IReadDataModel project)
		{
			return new ExpertPropertiesEntityReader(entity, project).EnableFileBasedCommunication;
		}

		public static void SetEnableFileBasedCommunication(global::Melmedex.Core.DataModel.DataReference entity, bool EnableFileBasedCommunication, global::Melmedex.Core.DataModel.ProjectSystem.Project project)
		{
			new ExpertPropertiesEntityWriter(entity, project).EnableFileBasedCommunication = EnableFileBasedCommunication;
		}

		public static bool GetEnableSocketCommunication(global::Melmedex.Core.DataModel.DataReference entity, global::Melmedex.Core.DataModel.ProjectSystem.IReadDataModel project)
		{
			return new ExpertPropertiesEntityReader(entity, project).EnableSocketCommunication;
		}

		public static void SetEnableSocketCommunication(global::Melmedex.Core.DataModel.DataReference entity, bool EnableSocketCommunication, global::Melmedex.Core.DataModel.ProjectSystem.Project project)
		{
			new ExpertPropertiesEntityWriter(entity, project).EnableSocketCommunication = EnableSocketCommunication;
		}

		public static bool GetEnableFailureCauseReporting(global::Melmedex.Core.DataModel.DataReference entity, global::Melmedex.Core.DataModel.ProjectSystem.IReadDataModel project)
		{
			return new ExpertPropertiesEntityReader(entity, project).EnableFailureCauseReporting;
		}

		public static void SetEnableFailureCauseReporting(global::Melmedex.Core.DataModel.DataReference entity, bool EnableFailureCauseReporting, global::Melmedex.Core.DataModel.ProjectSystem.Project project)
		{
			new ExpertPropertiesEntityWriter(entity, project).EnableFailureCauseReporting = EnableFailureCauseReporting;
		}
	}

	[System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
	public class ExpertPropertiesEntityWriter : ExpertPropertiesEntityReader
	{
		
		private readonly global::Melmedex.Core.DataModel.ProjectSystem.Project _project;

		public ExpertPropertiesEntityWriter(global::Melmedex.Core.DataModel.DataReference entityReference, global::Melmedex.Core.DataModel.ProjectSystem.Project project):
				base(entityReference, project)
		{
			_project = project;
		}

		public new string ImportantNote
		{
			get
			{
				return base.ImportantNote;
			}
			set
			{
				var update = new System.Collections.Generic.Dictionary<string, object> {
			{ "ImportantNote", value } };
				_project.SetProperties(_entity, update);
			}
		}

		public new string ExpertPropertiesString
		{
			get
			{
				return base.ExpertPropertiesString;
			}
			set
			{
				var update = new System.Collections.Generic.Dictionary<string, object> {
			{ "ExpertPropertiesString", value } };
				_project.SetProperties(_entity, update);
			}
		}

		public new bool EnableDebug
		{
			get
			{
				return base.EnableDebug;
			}
			set
			{
				var update = new System.Collections.Generic.Dictionary<string, object> {
			{ "EnableDebug", value } };
				_project.SetProperties(_entity, update);
			}
		}

		public new bool EnableValidation
		{
			get
			{
				return base.EnableValidation;
			}
			set
			{
				var update = new System.Collections.Generic.Dictionary<string, object> {
			{ "EnableValidation", value } };
				_project.SetProperties(_entity, update);
			}
		}

		public new bool EnableTesting
		{
			get
			{
				return base.EnableTesting;
			}
			set
			{
				var update = new System.Collections.Generic.Dictionary<string, object> {
			{ "EnableTesting", value } };
				_project.SetProperties(_entity, update);
			}
		}

		public new bool EnableErrorReporting
		{
			get
			{
				return base.EnableErrorReporting;
			}
			set
			{
				var update = new System.Collections.Generic.Dictionary<string, object> {
			{ "EnableErrorReporting", value } };
				_project.SetProperties(_entity, update);
			}
		}

		public new bool EnableWarningReporting
		{
			get
			{
				return base.EnableWarningReporting;
			}
			set
			{
				var update = new System.Collections.Generic.Dictionary<string, object> {
			{ "EnableWarningReporting", value } };
				_project.SetProperties(_entity, update);
			}
		}

		public new bool EnableInfoReporting
		{
			get
			{
				return base.EnableInfoReporting;
			}
			set
			{
				var update = new System.Collections.Generic.Dictionary<string, object> {
			{ "EnableInfoReporting", value } };
				_project.SetProperties(_entity, update);
			}
		}

		public new bool EnableFileBasedCommunication
		{
			get
			{
				return base.EnableFileBasedCommunication;
			}
			set
			{
				var update = new System.Collections.Generic.Dictionary<string, object> {
			{ "EnableFileBasedCommunication", value } };
				_project.SetProperties(_entity, update);
			}
		}

		public new bool EnableSocketCommunication
		{
			get
			{
				return base.EnableSocketCommunication;
			}
			set
			{
				var update = new System.Collections.Generic.Dictionary<string, object> {
			{ "EnableSocketCommunication", value } };
				_project.SetProperties(_entity, update);
			}
		}

		public new bool EnableFailureCauseReporting
		{
			get
			{
				return base.EnableFailureCauseReporting;
			}
			set
			{
				var update = new System.Collections.Generic.Dictionary<string, object> {
			{ "EnableFailureCauseReporting", value } };
				_project.SetProperties(_entity, update);
			}
		}
	}

	[System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
	public class ExtendedComponentSettingsForRsmDpUpdateEntityReader
	{
		public const string TypeString = "ExtendedComponentSettingsForRsmDpUpdate";
		protected readonly global::Melmedex.Core.DataModel.DataReference _entity;
		private readonly global::Melmedex.Core.DataModel.ProjectSystem.IReadDataModel _project;

		public ExtendedComponentSettingsForRsmDpUpdateEntityReader(global::Melmedex.Core.DataModel.DataReference entityReference, global::Melmedex.Core.DataModel.ProjectSystem.IReadDataModel project)
		{
			if (entityReference.Type != TypeString)
			{
				throw new System.ArgumentException("entityReference", "Expected entity of type ExtendedComponentSettingsForRsmDpUpdate, got " + entityReference.DataIdentifier);
			}
			_entity = entityReference;
			_project = project;
		}

		public bool SharedMemoryParallel
		{
			get
			{
				return (bool) _project.GetProperty(_entity, "SharedMemoryParallel");
			}
		}

		public static bool GetSharedMemoryParallel(global::Melmedex.Core.DataModel.DataReference entity, global::Melmedex.Core.DataModel.ProjectSystem.IReadDataModel project)
		{
			return new ExtendedComponentSettingsForRsmDpUpdateEntityReader(entity, project).SharedMemoryParallel;
		}

		public static void SetSharedMemoryParallel(global::Melmedex.Core.DataModel.DataReference entity, bool SharedMemoryParallel, global::Melmedex.Core.DataModel.ProjectSystem.Project project)
		{
			new ExtendedComponentSettingsForRsmDpUpdateEntityWriter(entity, project).SharedMemoryParallel = SharedMemoryParallel;
		}
	}

	[System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
	public class ExtendedComponentSettingsForRsmDpUpdateEntityWriter : ExtendedComponentSettingsForRsmDpUpdateEntityReader
	{
		
		private readonly global::Melmedex.Core.DataModel.ProjectSystem.Project _project;

		public ExtendedComponentSettingsForRsmDpUpdateEntityWriter(global::Melmedex.Core.DataModel.DataReference entityReference, global::Melmedex.Core.DataModel.ProjectSystem.Project project):
				base(entityReference, project)
		{
			_project = project;
		}

		public new bool SharedMemoryParallel
		{
			get
			{
				return base.SharedMemoryParallel;
			}
			set
			{
				var update = new System.Collections.Generic.Dictionary<string, object> {
			{ "SharedMemoryParallel", value } };
				_project.SetProperties(_entity, update);
			}
		}
	}

	[System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
	public class HiddenPollingComponentSolveSettingsEntityReader
	{
		public const string TypeString = "HiddenPollingComponentSolveSettings";
		protected readonly global::Melmedex.Core.DataModel.DataReference _entity;
		private readonly global::Melmedex.Core.DataModel.ProjectSystem.IReadDataModel _project;

		public HiddenPollingComponentSolveSettingsEntityReader(global::Melmedex.Core.DataModel.DataReference entityReference, global::Melmedex.Core.DataModel.ProjectSystem.IReadDataModel project)
		{
			if (entityReference.Type != TypeString)
			{
				throw new System.ArgumentException("entityReference", "Expected entity of type HiddenPollingComponentSolveSettings, got " + entityReference.DataIdentifier);
			}
			_entity = entityReference;
			_project = project;
		}
	}

	[System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
	public class PersistedTaskDataEntityReader
	{
		public const string TypeString = "PersistedTaskData";
		protected readonly global::Melmedex.Core.DataModel.DataReference _entity;
		private readonly global::Melmedex.Core.DataModel.ProjectSystem.IReadDataModel _project;

		public PersistedTaskDataEntityReader(global::Melmedex.Core.DataModel.DataReference entityReference, global::Melmedex.Core.DataModel.ProjectSystem.IReadDataModel project)
		{
			if (entityReference.Type != TypeString)
			{
				throw new System.ArgumentException("entityReference", "Expected entity of type PersistedTaskData, got " + entityReference.DataIdentifier);
			}
			_entity = entityReference;
			_project = project;
		}
	}

	[System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
	public class SolverBackgroundTaskEntityReader
	{
		public const string TypeString = "SolverBackgroundTask";
		protected readonly global::Melmedex.Core.DataModel.DataReference _entity;
		private readonly global::Melmedex.Core.DataModel.ProjectSystem.IReadDataModel _project;

		public SolverBackgroundTaskEntityReader(global::Melmedex.Core.DataModel.DataReference entityReference, global::Melmedex.Core.DataModel.ProjectSystem.IReadDataModel project)
		{
			if (entityReference.Type != TypeString)
			{
				throw new System.ArgumentException("entityReference", "Expected entity of type SolverBackgroundTask, got " + entityReference.DataIdentifier);
			}
			_entity = entityReference;
			_project = project;
		}

		public string StandaloneStatusQuery
		{
			get
			{
				return (string) _project.GetProperty(_entity, "StandaloneStatusQuery");
			}
		}

		public static string GetStandaloneStatusQuery(global::Melmedex.Core.DataModel.DataReference entity, global::Melmedex.Core.DataModel.ProjectSystem.IReadDataModel project)
		{
			return new SolverBackgroundTaskEntityReader(entity, project).StandaloneStatusQuery;
		}

		public static void SetStandaloneStatusQuery(global::Melmedex.Core.DataModel.DataReference entity, string StandaloneStatusQuery, global::Melmedex.Core.DataModel.ProjectSystem.Project project)
		{
			new SolverBackgroundTaskEntityWriter(entity, project).StandaloneStatusQuery = StandaloneStatusQuery;
		}
	}

	[System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
	public class SolverBackgroundTaskEntityWriter : SolverBackgroundTaskEntityReader
	{
		
		private readonly global::Melmedex.Core.DataModel.ProjectSystem.Project _project;

		public SolverBackgroundTaskEntityWriter(global::Melmedex.Core.DataModel.DataReference entityReference, global::Melmedex.Core.DataModel.ProjectSystem.Project project):
				base(entityReference, project)
		{
			_project = project;
		}

		public new string StandaloneStatusQuery
		{
			get
			{
				return base.StandaloneStatusQuery;
			}
			set
			{
				var update = new System.Collections.Generic.Dictionary<string, object> {
			{ "StandaloneStatusQuery", value } };
				_project.SetProperties(_entity, update);
			}
		}
	}

	[System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
	public class SolverForegroundTaskEntityReader
	{
		public const string TypeString = "SolverForegroundTask";
		protected readonly global::Melmedex.Core.DataModel.DataReference _entity;
		private readonly global::Melmedex.Core.DataModel.ProjectSystem.IReadDataModel _project;

		public SolverForegroundTaskEntityReader(global::Melmedex.Core.DataModel.DataReference entityReference, global::Melmedex.Core.DataModel.ProjectSystem.IReadDataModel project)
		{
			if (entityReference.Type != TypeString)
			{
				throw new System.ArgumentException("entityReference", "Expected entity of type SolverForegroundTask, got " + entityReference.DataIdentifier);
			}
			_entity = entityReference;
			_project = project;
		}
	}

	[System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
	public class SolverMultimodeForegroundTaskEntityReader
	{
		public const string TypeString = "SolverMultimodeForegroundTask";
		protected readonly global::Melmedex.Core.DataModel.DataReference _entity;
		private readonly global::Melmedex.Core.DataModel.ProjectSystem.IReadDataModel _project;

		public SolverMultimodeForegroundTaskEntityReader(global::Melmedex.Core.DataModel.DataReference entityReference, global::Melmedex.Core.DataModel.ProjectSystem.IReadDataModel project)
		{
			if (entityReference.Type != TypeString)
			{
				throw new System.ArgumentException("entityReference", "Expected entity of type SolverMultimodeForegroundTask, got " + entityReference.DataIdentifier);
			}
			_entity = entityReference;
			_project = project;
		}
	}
}
