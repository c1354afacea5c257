using System;
using System.CodeDom.Compiler;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;

namespace Melmedex.TurboSystem.TSBase.Data
{
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class FluentImportableEntityReader
    {
        public const string TypeString = "FluentImportable";

        protected readonly Melmedex.Core.DataModel.DataReference _entity;

        private readonly IReadDataModel _project;

        public FluentImportableEntityReader(DataReference entityReference, IReadDataModel project)
        {
            if (entityReference.Type != FluentImportableEntityReader.TypeString)
                throw new ArgumentException("Expected entity of type FluentImportable, got " + entityReference.DataIdentifier, "entityReference");

            _entity = entityReference;
            _project = project;
        }

        public string FileType => (string) _project.GetProperty(_entity, "FileType");

        public int Dimension => (int) _project.GetProperty(_entity, "Dimension");

        public DataReference MeshFile => (DataReference) _project.GetProperty(_entity, "MeshFile");

        public static string GetFileType(DataReference entity, IReadDataModel project) => new FluentImportableEntityReader(entity, project).FileType;

        public static void SetFileType(DataReference entity, string FileType, Project project) => new FluentImportableEntityWriter(entity, project).FileType = FileType;

        public static int GetDimension(DataReference entity, IReadDataModel project) => new FluentImportableEntityReader(entity, project).Dimension;

        public static void SetDimension(DataReference entity, int Dimension, Project project) => new FluentImportableEntityWriter(entity, project).Dimension = Dimension;

        public static DataReference GetMeshFile(DataReference entity, IReadDataModel project) => new FluentImportableEntityReader(entity, project).MeshFile;

        public static void SetMeshFile(DataReference entity, DataReference MeshFile, Project project) => new FluentImportableEntityWriter(entity, project).MeshFile = MeshFile;
    }
}
