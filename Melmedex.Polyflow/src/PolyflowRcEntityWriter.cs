#pragma warning disable 1591
namespace Melmedex.Polyflow {
    using System.Collections.Generic;
    using Melmedex.Core.DataModel;
    using Melmedex.Core.DataModel.ProjectSystem;
    using Melmedex.Core.Units;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
    public class PolyflowRcEntityWriter : PolyflowRcEntityReader {
        
        private readonly Project _project;
        
        public PolyflowRcEntityWriter(DataReference entityReference, Project project) : 
                base(entityReference, project) {
            _project = project;
        }
        
        public new DataReference File {
            get {
                return base.File;
            }
            set {
                Dictionary<string, object> properties = new Dictionary<string, object>();
                properties.Add("File", value);
                _project.SetProperties(_entity, properties);
            }
        }
        
        public new string OldHashCode {
            get {
                return base.OldHashCode;
            }
            set {
                Dictionary<string, object> properties = new Dictionary<string, object>();
                properties.Add("OldHashCode", value);
                _project.SetProperties(_entity, properties);
            }
        }
    }
}
