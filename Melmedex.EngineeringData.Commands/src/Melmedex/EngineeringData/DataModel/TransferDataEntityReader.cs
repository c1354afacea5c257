using System;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using System.CodeDom.Compiler;

namespace Melmedex.EngineeringData.DataModel
{
	// Generated code
	[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
	public class TransferDataEntityReader
	{
		
		public const string TypeString = "TransferData";
		protected readonly DataReference _entity;
		private readonly IReadDataModel _project;

		public TransferDataEntityReader(DataReference entityReference, IReadDataModel project)
		{
			if (entityReference.Type != TypeString)
			{
				throw new ArgumentException("Expected entity of type TransferData, got " + entityReference.DataIdentifier, "entityReference");
			}
			_entity = entityReference;
			_project = project;
		}
		
			public object Guids
			{
				get
				{
					return _project.GetProperty(_entity, "Guids");
				}
			}
			
			public static object GetGuids(DataReference entity, IReadDataModel project)
			{
				return new TransferDataEntityReader(entity, project).Guids;
			}
			
			public static void SetGuids(DataReference entity, object Guids, Project project)
			{
				new TransferDataEntityWriter(entity, project).Guids = Guids;
			}
			
			public DataReference Data
			{
				get
				{
					return (DataReference)_project.GetProperty(_entity, "Data");
				}
			}
			
			public static DataReference GetData(DataReference entity, IReadDataModel project)
			{
				return new TransferDataEntityReader(entity, project).Data;
			}
			
			public static void SetData(DataReference entity, DataReference Data, Project project)
			{
				new TransferDataEntityWriter(entity, project).Data = Data;
			}
			
			public object LastUpdate
			{
				get
				{
					return _project.GetProperty(_entity, "LastUpdate");
				}
			}
			
			public static object GetLastUpdate(DataReference entity, IReadDataModel project)
			{
				return new TransferDataEntityReader(entity, project).LastUpdate;
			}
			
			public static void SetLastUpdate(DataReference entity, object LastUpdate, Project project)
			{
				new TransferDataEntityWriter(entity, project).LastUpdate = LastUpdate;
			}
			
	}
}
