using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using System.CodeDom.Compiler;
using Melmedex.Utilities;
using Melmedex.Core.Units;
namespace Melmedex.TurboSystem.TSBase.Data
{
	[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
	public class TFPhysicsProviderEntityWriter : TFPhysicsProviderEntityReader
	{
		private readonly Melmedex.Core.DataModel.ProjectSystem.Project _project;
		public TFPhysicsProviderEntityWriter(DataReference entityReference, Melmedex.Core.DataModel.ProjectSystem.Project project) :
				base(entityReference, project)
		{
			_project = project;
		}
	}
}
