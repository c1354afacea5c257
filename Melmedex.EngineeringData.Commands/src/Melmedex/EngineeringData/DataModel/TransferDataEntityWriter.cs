using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using System.CodeDom.Compiler;
using System.Collections.Generic;

namespace Melmedex.EngineeringData.DataModel
{
	// Generated code
	[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
	public class TransferDataEntityWriter: TransferDataEntityReader
	{
		private readonly Project _project;

		public TransferDataEntityWriter(DataReference entityReference, Project project) : base(entityReference, project)
		{
			_project = project;
		}
		
			public new object Guids
			{
				get
				{
					return base.Guids;
				}
				set
				{
						_project.SetProperties(_entity, new Dictionary<string, object>{
							{ 
								"Guids",
								value
							},
						});
				}
			}
			
			public new DataReference Data
			{
				get
				{
					return base.Data;
				}
				set
				{
						_project.SetProperties(_entity, new Dictionary<string, object>{
							{ 
								"Data",
								value
							},
						});
				}
			}
			
			public new object LastUpdate
			{
				get
				{
					return base.LastUpdate;
				}
				set
				{
						_project.SetProperties(_entity, new Dictionary<string, object>{
							{ 
								"LastUpdate",
								value
							},
						});
				}
			}
			
	}
}
