using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using System.CodeDom.Compiler;

namespace Melmedex.Addins.Infrastructure.AssemblyMeshing
{
    [GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
    public class GeneratedMeshOutputForAQWAModelProviderEntityReader
    {
        public const string TypeString = "GeneratedMeshOutputForAQWAModelProvider";
        protected readonly DataReference _entity;
        private readonly IReadDataModel _project;
        public GeneratedMeshOutputForAQWAModelProviderEntityReader(DataReference entityReference, IReadDataModel project)
        {
            if (entityReference.Type != TypeString)
            {
                throw new System.ArgumentException("entityReference", "Expected entity of type GeneratedMeshOutputForAQWAModelProvider, got " + entityReference.DataIdentifier);
            }
            _entity = entityReference;
            _project = project;
        }

        public DataReference PMDBFile
        {
            get => (DataReference)_project.GetProperty(_entity, "PMDBFile");
        }

        public DataReference ACMOFile
        {
            get => (DataReference)_project.GetProperty(_entity, "ACMOFile");
        }

        public DataReference Mechdb
        {
            get => (DataReference)_project.GetProperty(_entity, "Mechdb");
        }

        public string UnitSystem
        {
            get => (string)_project.GetProperty(_entity, "UnitSystem");
        }

        public static DataReference GetPMDBFile(DataReference entity, IReadDataModel project)
        {
            var reader = new GeneratedMeshOutputForAQWAModelProviderEntityReader(entity, project);
            return reader.PMDBFile;
        }
        public static void SetPMDBFile(DataReference entity, DataReference PMDBFile, Project project)
        {
            var reader = new GeneratedMeshOutputForAQWAModelProviderEntityWriter(entity, project);
            reader.PMDBFile = PMDBFile;
        }

        public static DataReference GetACMOFile(DataReference entity, IReadDataModel project)
        {
            var reader = new GeneratedMeshOutputForAQWAModelProviderEntityReader(entity, project);
            return reader.ACMOFile;
        }
        public static void SetACMOFile(DataReference entity, DataReference ACMOFile, Project project)
        {
            var reader = new GeneratedMeshOutputForAQWAModelProviderEntityWriter(entity, project);
            reader.ACMOFile = ACMOFile;
        }

        public static DataReference GetMechdb(DataReference entity, IReadDataModel project)
        {
            var reader = new GeneratedMeshOutputForAQWAModelProviderEntityReader(entity, project);
            return reader.Mechdb;
        }
        public static void SetMechdb(DataReference entity, DataReference Mechdb, Project project)
        {
            var reader = new GeneratedMeshOutputForAQWAModelProviderEntityWriter(entity, project);
            reader.Mechdb = Mechdb;
        }

        public static string GetUnitSystem(DataReference entity, IReadDataModel project)
        {
            var reader = new GeneratedMeshOutputForAQWAModelProviderEntityReader(entity, project);
            return reader.UnitSystem;
        }
        public static void SetUnitSystem(DataReference entity, string UnitSystem, Project project)
        {
            var reader = new GeneratedMeshOutputForAQWAModelProviderEntityWriter(entity, project);
            reader.UnitSystem = UnitSystem;
        }
    }
}
