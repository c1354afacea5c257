using System.Collections.Generic;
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
    public class PolyflowSetupEntityWriter : PolyflowSetupEntityReader
	{
		private readonly Project _project;
		public PolyflowSetupEntityWriter(DataReference entityReference, Project project)
			:base(entityReference, project)
		{
			_project = project;
		}
		///<summary>
		/// Reference to file in the project directory where the PolyflowSolution file was created
		///</summary>
		public new DataReference File
		{
			get { return base.File; }
			set { _project.SetProperties(_entity, new Dictionary<string, object> { {"File", value} }); }
		}
		///<summary>
		/// Reference to SolutionComponentData file associated with the Polyflow solver
		///</summary>
		public new DataReference _polyflowSolution
		{
			get { return base._polyflowSolution; }
			set { _project.SetProperties(_entity, new Dictionary<string, object> { {"_polyflowSolution", value} }); }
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
		///<summary>
		/// Stores the Result (*.res) file hash code of the current reader which is used to determine if the results are ExternallyInvalidated (true) or not (false).
		///</summary>
		public new string CurResultHashCode
		{
			get { return base.CurResultHashCode; }
			set { _project.SetProperties(_entity, new Dictionary<string, object> { {"CurResultHashCode", value} }); }
		}
		///<summary>
		/// Stores the Restart (*.rst) file hash code of the current reader which is used to determine if the results are ExternallyInvalidated (true) or not (false).
		///</summary>
		public new string CurRestartHashCode
		{
			get { return base.CurRestartHashCode; }
			set { _project.SetProperties(_entity, new Dictionary<string, object> { {"CurRestartHashCode", value} }); }
		}
		///<summary>
		/// Stores the Csv (monitor.*.csv) file hash code of the current reader which is used to determine if the results are ExternallyInvalidated (true) or not (false).
		///</summary>
		public new string CurCsvHashCode
		{
			get { return base.CurCsvHashCode; }
			set { _project.SetProperties(_entity, new Dictionary<string, object> { {"CurCsvHashCode", value} }); }
		}
		///<summary>
		/// A flag that indicates whether or not the setup has been imported from custom provider
		///</summary>
		public new bool ImportedSetup
		{
			get { return base.ImportedSetup; }
			set { _project.SetProperties(_entity, new Dictionary<string, object> { {"ImportedSetup", value} }); }
		}
		///<summary>
		/// Stores the name of the Analysis task that owns this setup
		///</summary>
		public new string TaskType
		{
			get { return base.TaskType; }
			set { _project.SetProperties(_entity, new Dictionary<string, object> { {"TaskType", value} }); }
		}
	}
}
