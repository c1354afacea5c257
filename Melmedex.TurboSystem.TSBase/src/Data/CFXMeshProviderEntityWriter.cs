using System.Collections.Generic;
using System.CodeDom.Compiler;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;

namespace Melmedex.TurboSystem.TSBase.Data
{
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class CFXMeshProviderEntityWriter : CFXMeshProviderEntityReader
    {
        private readonly Project _project;

        public CFXMeshProviderEntityWriter(DataReference entityReference, Project project)
          : base(entityReference, (IReadDataModel) project)
        {
            _project = project;
        }

        public new DataReference FileName
        {
            get => base.FileName;
            set
            {
                Dictionary<string, object> properties1 = new Dictionary<string, object>();
                properties1.Add("FileName", (object) value);
                this._project.SetProperties((DataReference) this._entity, (IDictionary<string, object>) properties1);
            }
        }

        public new string PreFileType
        {
            get => base.PreFileType;
            set
            {
                Dictionary<string, object> properties1 = new Dictionary<string, object>();
                properties1.Add("PreFileType", (object) value);
                this._project.SetProperties((DataReference) this._entity, (IDictionary<string, object>) properties1);
            }
        }
    }
}
