using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using System.CodeDom.Compiler;
using Melmedex.Utilities;
namespace Melmedex.TurboSystem.TSBase.Data
{
	[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
	public class TFGeometryProviderEntityWriter : TFGeometryProviderEntityReader
	{
		private readonly Melmedex.Core.DataModel.ProjectSystem.Project _project;
		public TFGeometryProviderEntityWriter(DataReference entityReference, Melmedex.Core.DataModel.ProjectSystem.Project project) :
				base(entityReference, project)
		{
			_project = project;
		}
	}
}
