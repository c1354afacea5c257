using System.Collections.Generic;
using System.CodeDom.Compiler;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;

namespace Melmedex.TurboSystem.TSBase.Data
{
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class FluentImportableEntityWriter : FluentImportableEntityReader
    {
        private readonly Project _project;

        public FluentImportableEntityWriter(DataReference entityReference, Project project)
          : base(entityReference, (IReadDataModel) project)
        {
            _project = project;
        }

        public new string FileType
        {
            get => base.FileType;
            set
            {
                Dictionary<string, object> properties1 = new Dictionary<string, object>();
                properties1.Add("FileType", (object) value);
                this._project.SetProperties((DataReference) this._entity, (IDictionary<string, object>) properties1);
            }
        }

        public new int Dimension
        {
            get => base.Dimension;
            set
            {
                Dictionary<string, object> properties1 = new Dictionary<string, object>();
                properties1.Add("Dimension", (object) value);
                this._project.SetProperties((DataReference) this._entity, (IDictionary<string, object>) properties1);
            }
        }

        public new DataReference MeshFile
        {
            get => base.MeshFile;
            set
            {
                Dictionary<string, object> properties1 = new Dictionary<string, object>();
                properties1.Add("MeshFile", (object) value);
                this._project.SetProperties((DataReference) this._entity, (IDictionary<string, object>) properties1);
            }
        }
    }
}
