using System;
using System.IO;
using System.CodeDom.Compiler;
using Melmedex.Core;
#region Additional IUsing
#endregion
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;

namespace Melmedex.Polyflow
{
	[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class PolyflowSolutionEntityReader
	{
		public const string TypeString = "PolyflowSolution";
		protected readonly DataReference _entity;
		private readonly IReadDataModel _project;
		
		public PolyflowSolutionEntityReader(DataReference entityReference, IReadDataModel project)
		{
			if (entityReference.Type != TypeString)
				throw new ArgumentException("Expected entity of type PolyflowSolution, got " + entityReference.DataIdentifier, "entityReference");
						
			_entity = entityReference;
			_project = project;
		}
		///<summary>
		/// Reference to file in the project directory with attached Results (, Restart and Monitor .*) files
		///</summary>
		public DataReference File
		{
			get { return (DataReference)_project.GetProperty(_entity, "File"); }
		}
		///<summary>
		/// Reference to entity used for updating purposes
		///</summary>
		public DataReference Entity
		{
			get { return (DataReference)_project.GetProperty(_entity, "Entity"); }
		}
		///<summary>
		/// Simulation Object connection key
		///</summary>
		public object ConnectionKey
		{
			get { return _project.GetProperty(_entity, "ConnectionKey"); }
		}
		///<summary>
		/// Absolute path of the restart files
		///</summary>
		public string[] RestartFiles
		{
			get { return (string[])_project.GetProperty(_entity, "RestartFiles"); }
		}
		///<summary>
		/// Absolute path of the results files
		///</summary>
		public string[] ResultFiles
		{
			get { return (string[])_project.GetProperty(_entity, "ResultFiles"); }
		}
		///<summary>
		/// Absolute path of the monitor CSV files
		///</summary>
		public string[] CsvFiles
		{
			get { return (string[])_project.GetProperty(_entity, "CsvFiles"); }
		}
		///<summary>
		/// Old restart mode to identify whether its "Start New" or "Restart" Mode
		///</summary>
		public object OldSolverRestartMode
		{
			get { return _project.GetProperty(_entity, "OldSolverRestartMode"); }
		}
		///<summary>
		/// Absolute path of the old Results file after resume in a different phase
		///</summary>
		public string OldResultFileKey
		{
			get { return (string)_project.GetProperty(_entity, "OldResultFileKey"); }
		}
		///<summary>
		/// Absolute path of the old Restart file after resume in a different phase
		///</summary>
		public string OldRestartFileKey
		{
			get { return (string)_project.GetProperty(_entity, "OldRestartFileKey"); }
		}
		///<summary>
		/// Absolute path of the old Monitor file after resume in a different phase
		///</summary>
		public string OldCsvFileKey
		{
			get { return (string)_project.GetProperty(_entity, "OldCsvFileKey"); }
		}
		///<summary>
		/// Stores the Result (*.res) file hash code which is used to determine if the file is current (true) or old (false), set by writer.
		///</summary>
		public string OldResultHashCode
		{
			get { return (string)_project.GetProperty(_entity, "OldResultHashCode"); }
		}
		///<summary>
		/// Stores the Restart (*.rst) file hash code which is used to determine if the file is current (true) or old (false), set by writer.
		///</summary>
		public string OldRestartHashCode
		{
			get { return (string)_project.GetProperty(_entity, "OldRestartHashCode"); }
		}
		///<summary>
		/// Stores the Csv (monitor.*.csv) file hash code which is used to determine if the files are current (true) or old (false), set by writer.
		///</summary>
		public string OldCsvHashCode
		{
			get { return (string)_project.GetProperty(_entity, "OldCsvHashCode"); }
		}
		public static DataReference GetFile(DataReference entity, IReadDataModel project)
		{
			return new PolyflowSolutionEntityReader(entity, project).File;
		}
		
		public static void SetFile(DataReference entity, DataReference File, Project project)
		{
			new PolyflowSolutionEntityWriter(entity, project).File = File;
		}
		
		public static DataReference GetEntity(DataReference entity, IReadDataModel project)
		{
			return new PolyflowSolutionEntityReader(entity, project).Entity;
		}
		
		public static void SetEntity(DataReference entity, DataReference Entity, Project project)
		{
			new PolyflowSolutionEntityWriter(entity, project).Entity = Entity;
		}
		
		public static object GetConnectionKey(DataReference entity, IReadDataModel project)
		{
			return new PolyflowSolutionEntityReader(entity, project).ConnectionKey;
		}
		
		public static void SetConnectionKey(DataReference entity, object ConnectionKey, Project project)
		{
			new PolyflowSolutionEntityWriter(entity, project).ConnectionKey = ConnectionKey;
		}
		
		public static string[] GetRestartFiles(DataReference entity, IReadDataModel project)
		{
			return new PolyflowSolutionEntityReader(entity, project).RestartFiles;
		}
		
		public static void SetRestartFiles(DataReference entity, string[] RestartFiles, Project project)
		{
			new PolyflowSolutionEntityWriter(entity, project).RestartFiles = RestartFiles;
		}
		
		public static string[] GetResultFiles(DataReference entity, IReadDataModel project)
		{
			return new PolyflowSolutionEntityReader(entity, project).ResultFiles;
		}
		
		public static void SetResultFiles(DataReference entity, string[] ResultFiles, Project project)
		{
			new PolyflowSolutionEntityWriter(entity, project).ResultFiles = ResultFiles;
		}
		
		public static string[] GetCsvFiles(DataReference entity, IReadDataModel project)
		{
			return new PolyflowSolutionEntityReader(entity, project).CsvFiles;
		}
		
		public static void SetCsvFiles(DataReference entity, string[] CsvFiles, Project project)
		{
			new PolyflowSolutionEntityWriter(entity, project).CsvFiles = CsvFiles;
		}
		
		public static object GetOldSolverRestartMode(DataReference entity, IReadDataModel project)
		{
			return new PolyflowSolutionEntityReader(entity, project).OldSolverRestartMode;
		}
		
		public static void SetOldSolverRestartMode(DataReference entity, object OldSolverRestartMode, Project project)
		{
			new PolyflowSolutionEntityWriter(entity, project).OldSolverRestartMode = OldSolverRestartMode;
		}
		
		public static string GetOldResultFileKey(DataReference entity, IReadDataModel project)
		{
			return new PolyflowSolutionEntityReader(entity, project).OldResultFileKey;
		}
		
		public static void SetOldResultFileKey(DataReference entity, string OldResultFileKey, Project project)
		{
			new PolyflowSolutionEntityWriter(entity, project).OldResultFileKey = OldResultFileKey;
		}
		
		public static string GetOldRestartFileKey(DataReference entity, IReadDataModel project)
		{
			return new PolyflowSolutionEntityReader(entity, project).OldRestartFileKey;
		}
		
		public static void SetOldRestartFileKey(DataReference entity, string OldRestartFileKey, Project project)
		{
			new PolyflowSolutionEntityWriter(entity, project).OldRestartFileKey = OldRestartFileKey;
		}
		
		public static string GetOldCsvFileKey(DataReference entity, IReadDataModel project)
		{
			return new PolyflowSolutionEntityReader(entity, project).OldCsvFileKey;
		}
		
		public static void SetOldCsvFileKey(DataReference entity, string OldCsvFileKey, Project project)
		{
			new PolyflowSolutionEntityWriter(entity, project).OldCsvFileKey = OldCsvFileKey;
		}
		
		public static string GetOldResultHashCode(DataReference entity, IReadDataModel project)
		{
			return new PolyflowSolutionEntityReader(entity, project).OldResultHashCode;
		}
		
		public static void SetOldResultHashCode(DataReference entity, string OldResultHashCode, Project project)
		{
			new PolyflowSolutionEntityWriter(entity, project).OldResultHashCode = OldResultHashCode;
		}
		
		public static string GetOldRestartHashCode(DataReference entity, IReadDataModel project)
		{
			return new PolyflowSolutionEntityReader(entity, project).OldRestartHashCode;
		}
		
		public static void SetOldRestartHashCode(DataReference entity, string OldRestartHashCode, Project project)
		{
			new PolyflowSolutionEntityWriter(entity, project).OldRestartHashCode = OldRestartHashCode;
		}
		
		public static string GetOldCsvHashCode(DataReference entity, IReadDataModel project)
		{
			return new PolyflowSolutionEntityReader(entity, project).OldCsvHashCode;
		}
		
		public static void SetOldCsvHashCode(DataReference entity, string OldCsvHashCode, Project project)
		{
			new PolyflowSolutionEntityWriter(entity, project).OldCsvHashCode = OldCsvHashCode;
		}
	}
}
