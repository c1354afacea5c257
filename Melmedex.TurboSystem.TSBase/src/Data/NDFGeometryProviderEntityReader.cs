using System;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using System.CodeDom.Compiler;
using Melmedex.Utilities;
namespace Melmedex.TurboSystem.TSBase.Data
{
	[GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
	public class NDFGeometryProviderEntityReader
	{
		public const string TypeString = "NDFGeometryProvider";
		protected readonly DataReference _entity;
		private readonly IReadDataModel _project;
		public NDFGeometryProviderEntityReader(DataReference entityReference, IReadDataModel project)
		{
			if ((entityReference.Type != "NDFGeometryProvider"))
			{
				throw new ArgumentException("entityReference", ("Expected entity of type NDFGeometryProvider, got " + entityReference.DataIdentifier));
			}
			_entity = entityReference;
			_project = project;
		}
		public DataReference NDFFile
		{
			get
			{
				return((DataReference)(_project.GetProperty(_entity, "NDFFile")));
			}
		}
		public static DataReference GetNDFFile(DataReference entity, IReadDataModel project)
		{
			return(new NDFGeometryProviderEntityReader(entity, project).NDFFile);
		}
		public static void SetNDFFile(DataReference entity, DataReference NDFFile, Melmedex.Core.DataModel.ProjectSystem.Project project)
		{
			new NDFGeometryProviderEntityWriter(entity, project).NDFFile = NDFFile;
		}
	}
}
