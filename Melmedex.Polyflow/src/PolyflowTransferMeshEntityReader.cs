using System;
using System.CodeDom.Compiler;
using Melmedex.Core;
#region Additional IUsing
#endregion
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;

namespace Melmedex.Polyflow
{
	[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class PolyflowTransferMeshEntityReader
	{
		public const string TypeString = "PolyflowTransferMesh";
		protected readonly DataReference _entity;
		private readonly IReadDataModel _project;
		
		public PolyflowTransferMeshEntityReader(DataReference entityReference, IReadDataModel project)
		{
			if (entityReference.Type != TypeString)
				throw new ArgumentException("Expected entity of type PolyflowTransferMesh, got " + entityReference.DataIdentifier, "entityReference");
						
			_entity = entityReference;
			_project = project;
		}
	}
}
