using System.Collections.Generic;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using System.CodeDom.Compiler;
using Melmedex.Utilities;
namespace Melmedex.TurboSystem.TSBase.Data
{
	[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
	public class NDFGeometryProviderEntityWriter : NDFGeometryProviderEntityReader
	{
		private readonly Melmedex.Core.DataModel.ProjectSystem.Project _project;
		public NDFGeometryProviderEntityWriter(DataReference entityReference, Melmedex.Core.DataModel.ProjectSystem.Project project) :
				base(entityReference, project)
		{
			_project = project;
		}
		public new DataReference NDFFile
		{
			get
			{
				return base.NDFFile;
			}
			set
			{
				Dictionary<string, object> properties = new Dictionary<string, object>();
				properties.Add("NDFFile", value);
				_project.SetProperties(_entity, properties);
			}
		}
	}
}
