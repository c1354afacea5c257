using System;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;

namespace Melmedex.Rom.DataObjects
{																			
	[System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]												
	public class SolverSystemHandlerDataObjectEntityReader                    
	{            
		public const string TypeString = "SolverSystemHandler";                     
		protected readonly DataReference _entity;                                       
		private readonly IReadDataModel _project;
		public SolverSystemHandlerDataObjectEntityReader(DataReference entityReference, IReadDataModel project)
		{
			if(entityReference.Type != TypeString)
				throw new ArgumentException("entityReference", "Expected entity of type SolverSystemHandlerDataObject, got " + entityReference.DataIdentifier.ToString());
			_entity = entityReference;         
			_project = project;                              
		}									
		public DataReference Setup { get { return (DataReference)_project.GetProperty(_entity, "Setup"); } }
		public object ActionMode { get { return _project.GetProperty(_entity, "ActionMode"); } }
		public object SnapshotCache { get { return _project.GetProperty(_entity, "SnapshotCache"); } }
		public object ProjectHandler { get { return _project.GetProperty(_entity, "ProjectHandler"); } }
		public DataReference MeshFile { get { return (DataReference)_project.GetProperty(_entity, "MeshFile"); } }
		public DataReference ProcessedMeshFile { get { return (DataReference)_project.GetProperty(_entity, "ProcessedMeshFile"); } }
		public bool OutdatedDueToNonParametricChange { get { return (bool)_project.GetProperty(_entity, "OutdatedDueToNonParametricChange"); } }
		public bool ContainedApprovedGeneratedData { get { return (bool)_project.GetProperty(_entity, "ContainedApprovedGeneratedData"); } }

		public static Melmedex.Core.DataModel.DataReference GetSetup(Melmedex.Core.DataModel.DataReference entity, IReadDataModel project)
		{
			return new SolverSystemHandlerDataObjectEntityReader(entity, project).Setup;
		}

		public static void SetSetup(Melmedex.Core.DataModel.DataReference entity, Melmedex.Core.DataModel.DataReference Setup, Project project)
		{
			new SolverSystemHandlerDataObjectEntityWriter(entity, project).Setup = Setup;
		}

		public static object GetActionMode(Melmedex.Core.DataModel.DataReference entity, IReadDataModel project)
		{
			return new SolverSystemHandlerDataObjectEntityReader(entity, project).ActionMode;
		}

		public static void SetActionMode(Melmedex.Core.DataModel.DataReference entity, object ActionMode, Project project)
		{
			new SolverSystemHandlerDataObjectEntityWriter(entity, project).ActionMode = ActionMode;
		}

		public static object GetSnapshotCache(Melmedex.Core.DataModel.DataReference entity, IReadDataModel project)
		{
			return new SolverSystemHandlerDataObjectEntityReader(entity, project).SnapshotCache;
		}

		public static void SetSnapshotCache(Melmedex.Core.DataModel.DataReference entity, object SnapshotCache, Project project)
		{
			new SolverSystemHandlerDataObjectEntityWriter(entity, project).SnapshotCache = SnapshotCache;
		}

		public static object GetProjectHandler(Melmedex.Core.DataModel.DataReference entity, IReadDataModel project)
		{
			return new SolverSystemHandlerDataObjectEntityReader(entity, project).ProjectHandler;
		}

		public static void SetProjectHandler(Melmedex.Core.DataModel.DataReference entity, object ProjectHandler, Project project)
		{
			new SolverSystemHandlerDataObjectEntityWriter(entity, project).ProjectHandler = ProjectHandler;
		}

		public static Melmedex.Core.DataModel.DataReference GetMeshFile(Melmedex.Core.DataModel.DataReference entity, IReadDataModel project)
		{
			return new SolverSystemHandlerDataObjectEntityReader(entity, project).MeshFile;
		}

		public static void SetMeshFile(Melmedex.Core.DataModel.DataReference entity, Melmedex.Core.DataModel.DataReference MeshFile, Project project)
		{
			new SolverSystemHandlerDataObjectEntityWriter(entity, project).MeshFile = MeshFile;
		}

		public static Melmedex.Core.DataModel.DataReference GetProcessedMeshFile(Melmedex.Core.DataModel.DataReference entity, IReadDataModel project)
		{
			return new SolverSystemHandlerDataObjectEntityReader(entity, project).ProcessedMeshFile;
		}

		public static void SetProcessedMeshFile(Melmedex.Core.DataModel.DataReference entity, Melmedex.Core.DataModel.DataReference ProcessedMeshFile, Project project)
		{
			new SolverSystemHandlerDataObjectEntityWriter(entity, project).ProcessedMeshFile = ProcessedMeshFile;
		}

		public static bool GetOutdatedDueToNonParametricChange(Melmedex.Core.DataModel.DataReference entity, IReadDataModel project)
		{
			return new SolverSystemHandlerDataObjectEntityReader(entity, project).OutdatedDueToNonParametricChange;
		}

		public static void SetOutdatedDueToNonParametricChange(Melmedex.Core.DataModel.DataReference entity, bool OutdatedDueToNonParametricChange, Project project)
		{
			new SolverSystemHandlerDataObjectEntityWriter(entity, project).OutdatedDueToNonParametricChange = OutdatedDueToNonParametricChange;
		}

		public static bool GetContainedApprovedGeneratedData(Melmedex.Core.DataModel.DataReference entity, IReadDataModel project)
		{
			return new SolverSystemHandlerDataObjectEntityReader(entity, project).ContainedApprovedGeneratedData;
		}

		public static void SetContainedApprovedGeneratedData(Melmedex.Core.DataModel.DataReference entity, bool ContainedApprovedGeneratedData, Project project)
		{
			new SolverSystemHandlerDataObjectEntityWriter(entity, project).ContainedApprovedGeneratedData = ContainedApprovedGeneratedData;
		}
		
		
		
	}
	
	[System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]	
	public class SolverSystemHandlerDataObjectEntityWriter : SolverSystemHandlerDataObjectEntityReader
	{
		private readonly Project _project;
		public SolverSystemHandlerDataObjectEntityWriter(DataReference entityReference, Project project)
			: base(entityReference, project)
		{
			_project = project;
		}
		
		public new DataReference Setup { get { return base.Setup; } set { _project.SetProperties(_entity, new System.Collections.Generic.Dictionary<string, object>() { {"Setup", value} }); } }
		public new object ActionMode { get { return base.ActionMode; } set { _project.SetProperties(_entity, new System.Collections.Generic.Dictionary<string, object>() { {"ActionMode", value} }); } }
		public new object SnapshotCache { get { return base.SnapshotCache; } set { _project.SetProperties(_entity, new System.Collections.Generic.Dictionary<string, object>() { {"SnapshotCache", value} }); } }
		public new object ProjectHandler { get { return base.ProjectHandler; } set { _project.SetProperties(_entity, new System.Collections.Generic.Dictionary<string, object>() { {"ProjectHandler", value} }); } }
		public new DataReference MeshFile { get { return base.MeshFile; } set { _project.SetProperties(_entity, new System.Collections.Generic.Dictionary<string, object>() { {"MeshFile", value} }); } }
		public new DataReference ProcessedMeshFile { get { return base.ProcessedMeshFile; } set { _project.SetProperties(_entity, new System.Collections.Generic.Dictionary<string, object>() { {"ProcessedMeshFile", value} }); } }
		public new bool OutdatedDueToNonParametricChange { get { return base.OutdatedDueToNonParametricChange; } set { _project.SetProperties(_entity, new System.Collections.Generic.Dictionary<string, object>() { {"OutdatedDueToNonParametricChange", value} }); } }
		public new bool ContainedApprovedGeneratedData { get { return base.ContainedApprovedGeneratedData; } set { _project.SetProperties(_entity, new System.Collections.Generic.Dictionary<string, object>() { {"ContainedApprovedGeneratedData", value} }); } }
	}
}
