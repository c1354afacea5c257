#pragma warning disable 1591
namespace Melmedex.Polyflow {
    using System;
    using Melmedex.Core.DataModel;
    using Melmedex.Core.DataModel.ProjectSystem;
    using Melmedex.Core.Units;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
    public class PolyflowInputsEntityReader {
        
        public const string TypeString = "PolyflowInputs";
        
        protected readonly DataReference _entity;
        
        private readonly IReadDataModel _project;
        
        public PolyflowInputsEntityReader(DataReference entityReference, IReadDataModel project) {
            if ((entityReference.Type != TypeString)) {
                throw new System.ArgumentException(("Expected entity of type PolyflowInputs, got " + entityReference.DataIdentifier.ToString()), "entityReference");
            }
            _entity = entityReference;
            _project = project;
        }
        
        public DataReference _polyflowPost {
            get {
                return ((DataReference)(_project.GetProperty(_entity, "_polyflowPost")));
            }
        }
        
        public DataReference _oldpolyflowPost {
            get {
                return ((DataReference)(_project.GetProperty(_entity, "_oldpolyflowPost")));
            }
        }
        
        public static DataReference Get_polyflowPost(DataReference entity, IReadDataModel project) {
            PolyflowInputsEntityReader converter = new PolyflowInputsEntityReader(entity, project);
            return converter._polyflowPost;
        }
        
        public static void Set_polyflowPost(DataReference entity, DataReference _polyflowPost, Project project) {
            PolyflowInputsEntityWriter converter = new PolyflowInputsEntityWriter(entity, project);
            converter._polyflowPost = _polyflowPost;
        }
        
        public static DataReference Get_oldpolyflowPost(DataReference entity, IReadDataModel project) {
            PolyflowInputsEntityReader converter = new PolyflowInputsEntityReader(entity, project);
            return converter._oldpolyflowPost;
        }
        
        public static void Set_oldpolyflowPost(DataReference entity, DataReference _oldpolyflowPost, Project project) {
            PolyflowInputsEntityWriter converter = new PolyflowInputsEntityWriter(entity, project);
            converter._oldpolyflowPost = _oldpolyflowPost;
        }
    }
}
