using System;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;

namespace Melmedex.EngineeringData.Commands {
    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class ValidateMaterialEntityReader {
        public const string TypeString = "ValidateMaterial";
        protected readonly Melmedex.Core.DataModel.DataReference _entity;
        private readonly Melmedex.Core.DataModel.ProjectSystem.IReadDataModel _project;
        public ValidateMaterialEntityReader(Melmedex.Core.DataModel.DataReference entityReference, Melmedex.Core.DataModel.ProjectSystem.IReadDataModel project) {
            if (entityReference.Type != TypeString) {
                throw new System.ArgumentException("entityReference", "Expected entity of type ValidateMaterial, got " + entityReference.DataIdentifier);
            } 
            _entity = entityReference; 
            _project = project; 
        }
    }
}
