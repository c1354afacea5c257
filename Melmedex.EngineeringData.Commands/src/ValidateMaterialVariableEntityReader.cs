using System;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;

namespace Melmedex.EngineeringData.Commands {
    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class ValidateMaterialVariableEntityReader {
        public const string TypeString = "ValidateMaterialVariable";
        protected readonly Melmedex.Core.DataModel.DataReference _entity;
        private readonly Melmedex.Core.DataModel.ProjectSystem.IReadDataModel _project;
        public ValidateMaterialVariableEntityReader(Melmedex.Core.DataModel.DataReference entityReference, Melmedex.Core.DataModel.ProjectSystem.IReadDataModel project) {
            if (entityReference.Type != TypeString) {
                throw new System.ArgumentException("entityReference", "Expected entity of type ValidateMaterialVariable, got " + entityReference.DataIdentifier);
            } 
            _entity = entityReference; 
            _project = project; 
        }
    }
}
