using System;
using System.Collections.Generic;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;

namespace Melmedex.TurboSystem.TSBase.Data
{
    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class TurboGeometryProviderEntityReader
    {
        public const String TypeString = "TurboGeometryProvider";
    
        protected readonly DataReference _entity;
        private readonly IReadDataModel _project;
    
        public TurboGeometryProviderEntityReader(DataReference entityReference, IReadDataModel project)
        {
            if (entityReference.Type != TypeString)
            {
                throw new ArgumentException("Expected entity of type TurboGeometryProvider, got " +
                                            entityReference.DataIdentifier,
                                            "entityReference");
            }
            _entity = entityReference;
            _project = project;
        }
    
        public DataReference INFFilename
        {
            get { return (DataReference)_project.GetProperty(_entity, "INFFilename"); }
        }
    
        public DataReference GeometryFilename
        {
            get { return (DataReference)_project.GetProperty(_entity, "GeometryFilename"); }
        }
    
        public Dictionary<String, String> ImportOptions
        {
            get { return (Dictionary<String, String>)_project.GetProperty(_entity, "ImportOptions"); }
        }
    
        public static DataReference GetINFFilename(DataReference entity, IReadDataModel project)
        {
            return new TurboGeometryProviderEntityReader(entity, project).INFFilename;
        }
    
        public static void SetINFFilename(DataReference entity, DataReference INFFilename, Project project)
        {
            new TurboGeometryProviderEntityWriter(entity, project).INFFilename = INFFilename;
        }
    
        public static DataReference GetGeometryFilename(DataReference entity, IReadDataModel project)
        {
            return new TurboGeometryProviderEntityReader(entity, project).GeometryFilename;
        }
    
        public static void SetGeometryFilename(DataReference entity, DataReference GeometryFilename, Project project)
        {
            new TurboGeometryProviderEntityWriter(entity, project).GeometryFilename = GeometryFilename;
        }
    
        public static Dictionary<String, String> GetImportOptions(DataReference entity, IReadDataModel project)
        {
            return new TurboGeometryProviderEntityReader(entity, project).ImportOptions;
        }
    
        public static void SetImportOptions(DataReference entity, Dictionary<String, String> ImportOptions, Project project)
        {
            new TurboGeometryProviderEntityWriter(entity, project).ImportOptions = ImportOptions;
        }

    }
}
