using System;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;

namespace Melmedex.TurboSystem.TSBase.Data
{
    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class TurboMeshProviderEntityReader
    {
        public const String TypeString = "TurboMeshProvider";
    
        protected readonly DataReference _entity;
        private readonly IReadDataModel _project;
    
        public TurboMeshProviderEntityReader(DataReference entityReference, IReadDataModel project)
        {
            if (entityReference.Type != TypeString)
            {
                throw new ArgumentException("Expected entity of type TurboMeshProvider, got " +
                                            entityReference.DataIdentifier,
                                            "entityReference");
            }
            _entity = entityReference;
            _project = project;
        }
    
        public DataReference FileName
        {
            get { return (DataReference)_project.GetProperty(_entity, "FileName"); }
        }
    
        public static DataReference GetFileName(DataReference entity, IReadDataModel project)
        {
            return new TurboMeshProviderEntityReader(entity, project).FileName;
        }
    
        public static void SetFileName(DataReference entity, DataReference FileName, Project project)
        {
            new TurboMeshProviderEntityWriter(entity, project).FileName = FileName;
        }

    }
}
