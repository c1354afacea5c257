using System;
using System.CodeDom.Compiler;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;

namespace Melmedex.TurboSystem.TSBase.Data
{
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class CFXMeshProviderEntityReader
    {
        public const string TypeString = "CFXMeshProvider";

        protected readonly Melmedex.Core.DataModel.DataReference _entity;

        private readonly IReadDataModel _project;

        public CFXMeshProviderEntityReader(DataReference entityReference, IReadDataModel project)
        {
            if (entityReference.Type != CFXMeshProviderEntityReader.TypeString)
                throw new ArgumentException("Expected entity of type CFXMeshProvider, got " + entityReference.DataIdentifier, "entityReference");

            _entity = entityReference;
            _project = project;
        }

        public DataReference FileName => (DataReference) _project.GetProperty(_entity, "FileName");

        public string PreFileType => (string) _project.GetProperty(_entity, "PreFileType");

        public static DataReference GetFileName(DataReference entity, IReadDataModel project) => new CFXMeshProviderEntityReader(entity, project).FileName;

        public static void SetFileName(DataReference entity, DataReference FileName, Project project) => new CFXMeshProviderEntityWriter(entity, project).FileName = FileName;

        public static string GetPreFileType(DataReference entity, IReadDataModel project) => new CFXMeshProviderEntityReader(entity, project).PreFileType;

        public static void SetPreFileType(DataReference entity, string PreFileType, Project project) => new CFXMeshProviderEntityWriter(entity, project).PreFileType = PreFileType;
    }
}
