#pragma warning disable 1591
namespace Melmedex.Polyflow {
    using System.Collections.Generic;
    using Melmedex.Core.DataModel;
    using Melmedex.Core.DataModel.ProjectSystem;
    using Melmedex.Core.Units;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
    public class PolyflowInputsEntityWriter : PolyflowInputsEntityReader {
        
        private readonly Project _project;
        
        public PolyflowInputsEntityWriter(DataReference entityReference, Project project) : 
                base(entityReference, project) {
            _project = project;
        }
        
        public new DataReference _polyflowPost {
            get {
                return base._polyflowPost;
            }
            set {
                Dictionary<string, object> properties = new Dictionary<string, object>();
                properties.Add("_polyflowPost", value);
                _project.SetProperties(_entity, properties);
            }
        }
        
        public new DataReference _oldpolyflowPost {
            get {
                return base._oldpolyflowPost;
            }
            set {
                Dictionary<string, object> properties = new Dictionary<string, object>();
                properties.Add("_oldpolyflowPost", value);
                _project.SetProperties(_entity, properties);
            }
        }
    }
}
