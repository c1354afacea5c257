#pragma warning disable 1591
namespace Melmedex.Polyflow {
    using System.Collections.Generic;
    using Melmedex.Core.DataModel;
    using Melmedex.Core.DataModel.ProjectSystem;
    using Melmedex.Core.Units;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
    public class PolyflowPostEntityWriter : PolyflowPostEntityReader {
        
        private readonly Project _project;
        
        public PolyflowPostEntityWriter(DataReference entityReference, Project project) : 
                base(entityReference, project) {
            _project = project;
        }
        
        public new DataReference DataFile {
            get {
                return base.DataFile;
            }
            set {
                Dictionary<string, object> properties = new Dictionary<string, object>();
                properties.Add("DataFile", value);
                _project.SetProperties(_entity, properties);
            }
        }
        
        public new DataReference PubFile {
            get {
                return base.PubFile;
            }
            set {
                Dictionary<string, object> properties = new Dictionary<string, object>();
                properties.Add("PubFile", value);
                _project.SetProperties(_entity, properties);
            }
        }
        
        public new object DataConnections {
            get {
                return base.DataConnections;
            }
            set {
                Dictionary<string, object> properties = new Dictionary<string, object>();
                properties.Add("DataConnections", value);
                _project.SetProperties(_entity, properties);
            }
        }
        
        public new Dictionary<string, DataReference> GeneratedFiles {
            get {
                return base.GeneratedFiles;
            }
            set {
                Dictionary<string, object> properties = new Dictionary<string, object>();
                properties.Add("GeneratedFiles", value);
                _project.SetProperties(_entity, properties);
            }
        }
    }
}
