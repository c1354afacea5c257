using System;
using System.IO;
using System.Linq;
using System.CodeDom.Compiler;
using Melmedex.Core;
#region Additional IUsing
#endregion
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;

namespace Melmedex.Polyflow
{
	[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class PolyflowSetupEntityReader
	{
		public const string TypeString = "PolyflowSetup";
		protected readonly DataReference _entity;
		private readonly IReadDataModel _project;
		
		public PolyflowSetupEntityReader(DataReference entityReference, IReadDataModel project)
		{
			if (entityReference.Type != TypeString)
				throw new ArgumentException("Expected entity of type PolyflowSetup, got " + entityReference.DataIdentifier, "entityReference");
						
			_entity = entityReference;
			_project = project;
		}
		///<summary>
		/// Reference to file in the project directory where the PolyflowSolution file was created
		///</summary>
		public DataReference File
		{
			get { return (DataReference)_project.GetProperty(_entity, "File"); }
		}
		///<summary>
		/// Reference to SolutionComponentData file associated with the Polyflow solver
		///</summary>
		public DataReference _polyflowSolution
		{
			get { return (DataReference)_project.GetProperty(_entity, "_polyflowSolution"); }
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
		///<summary>
		/// Stores the Result (*.res) file hash code of the current reader which is used to determine if the results are ExternallyInvalidated (true) or not (false).
		///</summary>
		public string CurResultHashCode
		{
			get { return (string)_project.GetProperty(_entity, "CurResultHashCode"); }
		}
		///<summary>
		/// Stores the Restart (*.rst) file hash code of the current reader which is used to determine if the results are ExternallyInvalidated (true) or not (false).
		///</summary>
		public string CurRestartHashCode
		{
			get { return (string)_project.GetProperty(_entity, "CurRestartHashCode"); }
		}
		///<summary>
		/// Stores the Csv (monitor.*.csv) file hash code of the current reader which is used to determine if the results are ExternallyInvalidated (true) or not (false).
		///</summary>
		public string CurCsvHashCode
		{
			get { return (string)_project.GetProperty(_entity, "CurCsvHashCode"); }
		}
		///<summary>
		/// A flag that indicates whether or not the setup has been imported from custom provider
		///</summary>
		public bool ImportedSetup
		{
			get { return (bool)_project.GetProperty(_entity, "ImportedSetup"); }
		}
		///<summary>
		/// Stores the name of the Analysis task that owns this setup
		///</summary>
		public string TaskType
		{
			get { return (string)_project.GetProperty(_entity, "TaskType"); }
		}
		public static DataReference GetFile(DataReference entity, IReadDataModel project)
		{
			return new PolyflowSetupEntityReader(entity, project).File;
		}
		
		public static void SetFile(DataReference entity, DataReference File, Project project)
		{
			new PolyflowSetupEntityWriter(entity, project).File = File;
		}
		
		public static DataReference Get_polyflowSolution(DataReference entity, IReadDataModel project)
		{
			return new PolyflowSetupEntityReader(entity, project)._polyflowSolution;
		}
		
		public static void Set_polyflowSolution(DataReference entity, DataReference _polyflowSolution, Project project)
		{
			new PolyflowSetupEntityWriter(entity, project)._polyflowSolution = _polyflowSolution;
		}
		
		public static string GetOldResultHashCode(DataReference entity, IReadDataModel project)
		{
			return new PolyflowSetupEntityReader(entity, project).OldResultHashCode;
		}
		
		public static void SetOldResultHashCode(DataReference entity, string OldResultHashCode, Project project)
		{
			new PolyflowSetupEntityWriter(entity, project).OldResultHashCode = OldResultHashCode;
		}
		
		public static string GetOldRestartHashCode(DataReference entity, IReadDataModel project)
		{
			return new PolyflowSetupEntityReader(entity, project).OldRestartHashCode;
		}
		
		public static void SetOldRestartHashCode(DataReference entity, string OldRestartHashCode, Project project)
		{
			new PolyflowSetupEntityWriter(entity, project).OldRestartHashCode = OldRestartHashCode;
		}
		
		public static string GetOldCsvHashCode(DataReference entity, IReadDataModel project)
		{
			return new PolyflowSetupEntityReader(entity, project).OldCsvHashCode;
		}
		
		public static void SetOldCsvHashCode(DataReference entity, string OldCsvHashCode, Project project)
		{
			new PolyflowSetupEntityWriter(entity, project).OldCsvHashCode = OldCsvHashCode;
		}
		
		public static string GetCurResultHashCode(DataReference entity, IReadDataModel project)
		{
			return new PolyflowSetupEntityReader(entity, project).CurResultHashCode;
		}
		
		public static void SetCurResultHashCode(DataReference entity, string CurResultHashCode, Project project)
		{
			new PolyflowSetupEntityWriter(entity, project).CurResultHashCode = CurResultHashCode;
		}
		
		public static string GetCurRestartHashCode(DataReference entity, IReadDataModel project)
		{
			return new PolyflowSetupEntityReader(entity, project).CurRestartHashCode;
		}
		
		public static void SetCurRestartHashCode(DataReference entity, string CurRestartHashCode, Project project)
		{
			new PolyflowSetupEntityWriter(entity, project).CurRestartHashCode = CurRestartHashCode;
		}
		
		public static string GetCurCsvHashCode(DataReference entity, IReadDataModel project)
		{
			return new PolyflowSetupEntityReader(entity, project).CurCsvHashCode;
		}
		
		public static void SetCurCsvHashCode(DataReference entity, string CurCsvHashCode, Project project)
		{
			new PolyflowSetupEntityWriter(entity, project).CurCsvHashCode = CurCsvHashCode;
		}
		
		public static bool GetImportedSetup(DataReference entity, IReadDataModel project)
		{
			return new PolyflowSetupEntityReader(entity, project).ImportedSetup;
		}
		
		public static void SetImportedSetup(DataReference entity, bool ImportedSetup, Project project)
		{
			new PolyflowSetupEntityWriter(entity, project).ImportedSetup = ImportedSetup;
		}
		
		public static string GetTaskType(DataReference entity, IReadDataModel project)
		{
			return new PolyflowSetupEntityReader(entity, project).TaskType;
		}
		
		public static void SetTaskType(DataReference entity, string TaskType, Project project)
		{
			new PolyflowSetupEntityWriter(entity, project).TaskType = TaskType;
		}
	}
}
