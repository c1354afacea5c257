#pragma warning disable 1591
namespace Melmedex.Polyflow {
    using System;
    using Melmedex.Core.DataModel;
    using Melmedex.Core.DataModel.ProjectSystem;
    using Melmedex.Core.Units;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
    public class PolydataRcEntityReader {
        
        public const string TypeString = "PolydataRc";
        
        protected readonly DataReference _entity;
        
        private readonly IReadDataModel _project;
        
        public PolydataRcEntityReader(DataReference entityReference, IReadDataModel project) {
            if ((entityReference.Type != TypeString)) {
                throw new System.ArgumentException(("Expected entity of type PolydataRc, got " + entityReference.DataIdentifier.ToString()), "entityReference");
            }
            _entity = entityReference;
            _project = project;
        }
        
        public DataReference File {
            get {
                return ((DataReference)(_project.GetProperty(_entity, "File")));
            }
        }
        
        public string OldHashCode {
            get {
                return ((string)(_project.GetProperty(_entity, "OldHashCode")));
            }
        }
        
        public static DataReference GetFile(DataReference entity, IReadDataModel project) {
            PolydataRcEntityReader converter = new PolydataRcEntityReader(entity, project);
            return converter.File;
        }
        
        public static void SetFile(DataReference entity, DataReference File, Project project) {
            PolydataRcEntityWriter converter = new PolydataRcEntityWriter(entity, project);
            converter.File = File;
        }
        
        public static string GetOldHashCode(DataReference entity, IReadDataModel project) {
            PolydataRcEntityReader converter = new PolydataRcEntityReader(entity, project);
            return converter.OldHashCode;
        }
        
        public static void SetOldHashCode(DataReference entity, string OldHashCode, Project project) {
            PolydataRcEntityWriter converter = new PolydataRcEntityWriter(entity, project);
            converter.OldHashCode = OldHashCode;
        }
    }
}
