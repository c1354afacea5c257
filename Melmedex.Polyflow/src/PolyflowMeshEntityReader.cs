#pragma warning disable 1591
namespace Melmedex.Polyflow {
    using System;
    using Melmedex.Core.DataModel;
    using Melmedex.Core.DataModel.ProjectSystem;
    using Melmedex.Core.Units;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
    public class PolyflowMeshEntityReader {
        
        public const string TypeString = "PolyflowMesh";
        
        protected readonly DataReference _entity;
        
        private readonly IReadDataModel _project;
        
        public PolyflowMeshEntityReader(DataReference entityReference, IReadDataModel project) {
            if ((entityReference.Type != TypeString)) {
                throw new System.ArgumentException(("Expected entity of type PolyflowMesh, got " + entityReference.DataIdentifier.ToString()), "entityReference");
            }
            _entity = entityReference;
            _project = project;
        }
        
        public DataReference File {
            get {
                return ((DataReference)(_project.GetProperty(_entity, "File")));
            }
        }
        
        public object DataConnections {
            get {
                return _project.GetProperty(_entity, "DataConnections");
            }
        }
        
        public string OldMshHashCode {
            get {
                return ((string)(_project.GetProperty(_entity, "OldMshHashCode")));
            }
        }
        
        public string OldPolyHashCode {
            get {
                return ((string)(_project.GetProperty(_entity, "OldPolyHashCode")));
            }
        }
        
        public DataReference Entity {
            get {
                return ((DataReference)(_project.GetProperty(_entity, "Entity")));
            }
        }
        
        public object ConnectionKey {
            get {
                return _project.GetProperty(_entity, "ConnectionKey");
            }
        }
        
        public string[] MeshFiles {
            get {
                return ((string[])(_project.GetProperty(_entity, "MeshFiles")));
            }
        }
        
        public bool upstream_mesh_available {
            get {
                return ((bool)(_project.GetProperty(_entity, "upstream_mesh_available")));
            }
        }
        
        public string OldMeshFileKey {
            get {
                return ((string)(_project.GetProperty(_entity, "OldMeshFileKey")));
            }
        }
        
        public static DataReference GetFile(DataReference entity, IReadDataModel project) {
            PolyflowMeshEntityReader converter = new PolyflowMeshEntityReader(entity, project);
            return converter.File;
        }
        
        public static void SetFile(DataReference entity, DataReference File, Project project) {
            PolyflowMeshEntityWriter converter = new PolyflowMeshEntityWriter(entity, project);
            converter.File = File;
        }
        
        public static object GetDataConnections(DataReference entity, IReadDataModel project) {
            PolyflowMeshEntityReader converter = new PolyflowMeshEntityReader(entity, project);
            return converter.DataConnections;
        }
        
        public static void SetDataConnections(DataReference entity, object DataConnections, Project project) {
            PolyflowMeshEntityWriter converter = new PolyflowMeshEntityWriter(entity, project);
            converter.DataConnections = DataConnections;
        }
        
        public static string GetOldMshHashCode(DataReference entity, IReadDataModel project) {
            PolyflowMeshEntityReader converter = new PolyflowMeshEntityReader(entity, project);
            return converter.OldMshHashCode;
        }
        
        public static void SetOldMshHashCode(DataReference entity, string OldMshHashCode, Project project) {
            PolyflowMeshEntityWriter converter = new PolyflowMeshEntityWriter(entity, project);
            converter.OldMshHashCode = OldMshHashCode;
        }
        
        public static string GetOldPolyHashCode(DataReference entity, IReadDataModel project) {
            PolyflowMeshEntityReader converter = new PolyflowMeshEntityReader(entity, project);
            return converter.OldPolyHashCode;
        }
        
        public static void SetOldPolyHashCode(DataReference entity, string OldPolyHashCode, Project project) {
            PolyflowMeshEntityWriter converter = new PolyflowMeshEntityWriter(entity, project);
            converter.OldPolyHashCode = OldPolyHashCode;
        }
        
        public static DataReference GetEntity(DataReference entity, IReadDataModel project) {
            PolyflowMeshEntityReader converter = new PolyflowMeshEntityReader(entity, project);
            return converter.Entity;
        }
        
        public static void SetEntity(DataReference entity, DataReference Entity, Project project) {
            PolyflowMeshEntityWriter converter = new PolyflowMeshEntityWriter(entity, project);
            converter.Entity = Entity;
        }
        
        public static object GetConnectionKey(DataReference entity, IReadDataModel project) {
            PolyflowMeshEntityReader converter = new PolyflowMeshEntityReader(entity, project);
            return converter.ConnectionKey;
        }
        
        public static void SetConnectionKey(DataReference entity, object ConnectionKey, Project project) {
            PolyflowMeshEntityWriter converter = new PolyflowMeshEntityWriter(entity, project);
            converter.ConnectionKey = ConnectionKey;
        }
        
        public static string[] GetMeshFiles(DataReference entity, IReadDataModel project) {
            PolyflowMeshEntityReader converter = new PolyflowMeshEntityReader(entity, project);
            return converter.MeshFiles;
        }
        
        public static void SetMeshFiles(DataReference entity, string[] MeshFiles, Project project) {
            PolyflowMeshEntityWriter converter = new PolyflowMeshEntityWriter(entity, project);
            converter.MeshFiles = MeshFiles;
        }
        
        public static bool Getupstream_mesh_available(DataReference entity, IReadDataModel project) {
            PolyflowMeshEntityReader converter = new PolyflowMeshEntityReader(entity, project);
            return converter.upstream_mesh_available;
        }
        
        public static void Setupstream_mesh_available(DataReference entity, bool upstream_mesh_available, Project project) {
            PolyflowMeshEntityWriter converter = new PolyflowMeshEntityWriter(entity, project);
            converter.upstream_mesh_available = upstream_mesh_available;
        }
        
        public static string GetOldMeshFileKey(DataReference entity, IReadDataModel project) {
            PolyflowMeshEntityReader converter = new PolyflowMeshEntityReader(entity, project);
            return converter.OldMeshFileKey;
        }
        
        public static void SetOldMeshFileKey(DataReference entity, string OldMeshFileKey, Project project) {
            PolyflowMeshEntityWriter converter = new PolyflowMeshEntityWriter(entity, project);
            converter.OldMeshFileKey = OldMeshFileKey;
        }
    }
}
