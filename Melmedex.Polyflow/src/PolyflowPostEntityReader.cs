#pragma warning disable 1591
namespace Melmedex.Polyflow {
    using System;
    using System.Collections.Generic;
    using Melmedex.Core.DataModel;
    using Melmedex.Core.DataModel.ProjectSystem;
    using Melmedex.Core.Units;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
    public class PolyflowPostEntityReader {
        
        public const string TypeString = "PolyflowPost";
        
        protected readonly DataReference _entity;
        
        private readonly IReadDataModel _project;
        
        public PolyflowPostEntityReader(DataReference entityReference, IReadDataModel project) {
            if ((entityReference.Type != TypeString)) {
                throw new System.ArgumentException(("Expected entity of type PolyflowPost, got " + entityReference.DataIdentifier.ToString()), "entityReference");
            }
            _entity = entityReference;
            _project = project;
        }
        
        public DataReference DataFile {
            get {
                return ((DataReference)(_project.GetProperty(_entity, "DataFile")));
            }
        }
        
        public DataReference PubFile {
            get {
                return ((DataReference)(_project.GetProperty(_entity, "PubFile")));
            }
        }
        
        public object DataConnections {
            get {
                return _project.GetProperty(_entity, "DataConnections");
            }
        }
        
        public Dictionary<string, DataReference> GeneratedFiles {
            get {
                return ((Dictionary<string, DataReference>)(_project.GetProperty(_entity, "GeneratedFiles")));
            }
        }
        
        public static DataReference GetDataFile(DataReference entity, IReadDataModel project) {
            PolyflowPostEntityReader converter = new PolyflowPostEntityReader(entity, project);
            return converter.DataFile;
        }
        
        public static void SetDataFile(DataReference entity, DataReference DataFile, Project project) {
            PolyflowPostEntityWriter converter = new PolyflowPostEntityWriter(entity, project);
            converter.DataFile = DataFile;
        }
        
        public static DataReference GetPubFile(DataReference entity, IReadDataModel project) {
            PolyflowPostEntityReader converter = new PolyflowPostEntityReader(entity, project);
            return converter.PubFile;
        }
        
        public static void SetPubFile(DataReference entity, DataReference PubFile, Project project) {
            PolyflowPostEntityWriter converter = new PolyflowPostEntityWriter(entity, project);
            converter.PubFile = PubFile;
        }
        
        public static object GetDataConnections(DataReference entity, IReadDataModel project) {
            PolyflowPostEntityReader converter = new PolyflowPostEntityReader(entity, project);
            return converter.DataConnections;
        }
        
        public static void SetDataConnections(DataReference entity, object DataConnections, Project project) {
            PolyflowPostEntityWriter converter = new PolyflowPostEntityWriter(entity, project);
            converter.DataConnections = DataConnections;
        }
        
        public static Dictionary<string, DataReference> GetGeneratedFiles(DataReference entity, IReadDataModel project) {
            PolyflowPostEntityReader converter = new PolyflowPostEntityReader(entity, project);
            return converter.GeneratedFiles;
        }
        
        public static void SetGeneratedFiles(DataReference entity, Dictionary<string, DataReference> GeneratedFiles, Project project) {
            PolyflowPostEntityWriter converter = new PolyflowPostEntityWriter(entity, project);
            converter.GeneratedFiles = GeneratedFiles;
        }
    }
}
