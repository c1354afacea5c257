using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using System.CodeDom.Compiler;

namespace Melmedex.Addins.Infrastructure.AssemblyMeshing
{
    [GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
    public class GeneratedMeshOutputForAQWAModelProviderEntityWriter : GeneratedMeshOutputForAQWAModelProviderEntityReader
    {
        private readonly Project _project;
        public GeneratedMeshOutputForAQWAModelProviderEntityWriter(DataReference entityReference, Project project) : base(entityReference, project)
        {
            _project = project;
        }

        public new DataReference PMDBFile
        {
            get => base.PMDBFile;
            set
            {
                var properties = new System.Collections.Generic.Dictionary<string, object>();
                properties.Add("PMDBFile", value);
                _project.SetProperties(_entity, properties);
            }
        }

        public new DataReference ACMOFile
        {
            get => base.ACMOFile;
            set
            {
                var properties = new System.Collections.Generic.Dictionary<string, object>();
                properties.Add("ACMOFile", value);
                _project.SetProperties(_entity, properties);
            }
        }

        public new DataReference Mechdb
        {
            get => base.Mechdb;
            set
            {
                var properties = new System.Collections.Generic.Dictionary<string, object>();
                properties.Add("Mechdb", value);
                _project.SetProperties(_entity, properties);
            }
        }

        public new string UnitSystem
        {
            get => base.UnitSystem;
            set
            {
                var properties = new System.Collections.Generic.Dictionary<string, object>();
                properties.Add("UnitSystem", value);
                _project.SetProperties(_entity, properties);
            }
        }
    }
}
