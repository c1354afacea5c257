#pragma warning disable 1591
namespace Melmedex.Polyflow {
    using System.Collections.Generic;
    using Melmedex.Core.DataModel;
    using Melmedex.Core.DataModel.ProjectSystem;
    using Melmedex.Core.Units;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
    public class PolyflowMeshEntityWriter : PolyflowMeshEntityReader {
        
        private readonly Project _project;
        
        public PolyflowMeshEntityWriter(DataReference entityReference, Project project) : 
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
        
        public new string OldMshHashCode {
            get {
                return base.OldMshHashCode;
            }
            set {
                Dictionary<string, object> properties = new Dictionary<string, object>();
                properties.Add("OldMshHashCode", value);
                _project.SetProperties(_entity, properties);
            }
        }
        
        public new string OldPolyHashCode {
            get {
                return base.OldPolyHashCode;
            }
            set {
                Dictionary<string, object> properties = new Dictionary<string, object>();
                properties.Add("OldPolyHashCode", value);
                _project.SetProperties(_entity, properties);
            }
        }
        
        public new DataReference Entity {
            get {
                return base.Entity;
            }
            set {
                Dictionary<string, object> properties = new Dictionary<string, object>();
                properties.Add("Entity", value);
                _project.SetProperties(_entity, properties);
            }
        }
        
        public new object ConnectionKey {
            get {
                return base.ConnectionKey;
            }
            set {
                Dictionary<string, object> properties = new Dictionary<string, object>();
                properties.Add("ConnectionKey", value);
                _project.SetProperties(_entity, properties);
            }
        }
        
        public new string[] MeshFiles {
            get {
                return base.MeshFiles;
            }
            set {
                Dictionary<string, object> properties = new Dictionary<string, object>();
                properties.Add("MeshFiles", value);
                _project.SetProperties(_entity, properties);
            }
        }
        
        public new bool upstream_mesh_available {
            get {
                return base.upstream_mesh_available;
            }
            set {
                Dictionary<string, object> properties = new Dictionary<string, object>();
                properties.Add("upstream_mesh_available", value);
                _project.SetProperties(_entity, properties);
            }
        }
        
        public new string OldMeshFileKey {
            get {
                return base.OldMeshFileKey;
            }
            set {
                Dictionary<string, object> properties = new Dictionary<string, object>();
                properties.Add("OldMeshFileKey", value);
                _project.SetProperties(_entity, properties);
            }
        }
    }
}
