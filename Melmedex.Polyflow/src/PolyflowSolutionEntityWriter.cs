using System;
using System.Collections.Generic;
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
    public class PolyflowSolutionEntityWriter : PolyflowSolutionEntityReader
	{
		private readonly Project _project;
		public PolyflowSolutionEntityWriter(DataReference entityReference, Project project)
			:base(entityReference, project)
		{
			_project = project;
		}
		///<summary>
		/// Reference to file in the project directory with attached Results (, Restart and Monitor .*) files
		///</summary>
		public new DataReference File
		{
			get { return base.File; }
			set { _project.SetProperties(_entity, new Dictionary<string, object> { {"File", value} }); }
		}
		///<summary>
		/// Reference to entity used for updating purposes
		///</summary>
		public new DataReference Entity
		{
			get { return base.Entity; }
			set { _project.SetProperties(_entity, new Dictionary<string, object> { {"Entity", value} }); }
		}
		///<summary>
		/// Simulation Object connection key
		///</summary>
		public new object ConnectionKey
		{
			get { return base.ConnectionKey; }
			set { _project.SetProperties(_entity, new Dictionary<string, object> { {"ConnectionKey", value} }); }
		}
		///<summary>
		/// Absolute path of the restart files
		///</summary>
		public new string[] RestartFiles
		{
			get { return base.RestartFiles; }
			set { _project.SetProperties(_entity, new Dictionary<string, object> { {"RestartFiles", value} }); }
		}
		///<summary>
		/// Absolute path of the results files
		///</summary>
		public new string[] ResultFiles
		{
			get { return base.ResultFiles; }
			set { _project.SetProperties(_entity, new Dictionary<string, object> { {"ResultFiles", value} }); }
		}
		///<summary>
		/// Absolute path of the monitor CSV files
		///</summary>
		public new string[] CsvFiles
		{
			get { return base.CsvFiles; }
			set { _project.SetProperties(_entity, new Dictionary<string, object> { {"CsvFiles", value} }); }
		}
		///<summary>
		/// Old restart mode to identify whether its "Start New" or "Restart" Mode
		///</summary>
		public new object OldSolverRestartMode
		{
			get { return base.OldSolverRestartMode; }
			set { _project.SetProperties(_entity, new Dictionary<string, object> { {"OldSolverRestartMode", value} }); }
		}
		///<summary>
		/// Absolute path of the old Results file after resume in a different phase
		///</summary>
		public new string OldResultFileKey
		{
			get { return base.OldResultFileKey; }
			set { _project.SetProperties(_entity, new Dictionary<string, object> { {"OldResultFileKey", value} }); }
		}
		///<summary>
		/// Absolute path of the old Restart file after resume in a different phase
		///</summary>
		public new string OldRestartFileKey
		{
			get { return base.OldRestartFileKey; }
			set { _project.SetProperties(_entity, new Dictionary<string, object> { {"OldRestartFileKey", value} }); }
		}
		///<summary>
		/// Absolute path of the old Monitor file after resume in a different phase
		///</summary>
		public new string OldCsvFileKey
		{
			get { return base.OldCsvFileKey; }
			set { _project.SetProperties(_entity, new Dictionary<string, object> { {"OldCsvFileKey", value} }); }
		}
		///<summary>
		/// Stores the Result (*.res) file hash code which is used to determine if the file is current (true) or old (false), set by writer.
		///</summary>
		public new string OldResultHashCode
		{
			get { return base.OldResultHashCode; }
			set { _project.SetProperties(_entity, new Dictionary<string, object> { {"OldResultHashCode", value} }); }
		}
		///<summary>
		/// Stores the Restart (*.rst) file hash code which is used to determine if the file is current (true) or old (false), set by writer.
		///</summary>
		public new string OldRestartHashCode
		{
			get { return base.OldRestartHashCode; }
			set { _project.SetProperties(_entity, new Dictionary<string, object> { {"OldRestartHashCode", value} }); }
		}
		///<summary>
		/// Stores the Csv (monitor.*.csv) file hash code which is used to determine if the files are current (true) or old (false), set by writer.
		///</summary>
		public new string OldCsvHashCode
		{
			get { return base.OldCsvHashCode; }
			set { _project.SetProperties(_entity, new Dictionary<string, object> { {"OldCsvHashCode", value} }); }
		}
	}
}
