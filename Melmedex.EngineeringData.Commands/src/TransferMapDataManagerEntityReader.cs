using System;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;

namespace Melmedex.EngineeringData.Commands {
    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class TransferMapDataManagerEntityReader {
        public const string TypeString = "TransferMapDataManager";
        protected readonly Melmedex.Core.DataModel.DataReference _entity;
        private readonly Melmedex.Core.DataModel.ProjectSystem.IReadDataModel _project;
        public TransferMapDataManagerEntityReader(Melmedex.Core.DataModel.DataReference entityReference, Melmedex.Core.DataModel.ProjectSystem.IReadDataModel project) {
            if (entityReference.Type != TypeString) {
                throw new System.ArgumentException("entityReference", "Expected entity of type TransferMapDataManager, got " + entityReference.DataIdentifier);
            } 
            _entity = entityReference; 
            _project = project; 
        }
        public object MaterialMap {
            get {
                return _project.GetProperty(_entity, "MaterialMap");
            } 
        }
        public static object GetMaterialMap(Melmedex.Core.DataModel.DataReference entity, Melmedex.Core.DataModel.ProjectSystem.IReadDataModel project) {
            return new Melmedex.EngineeringData.Commands.TransferMapDataManagerEntityReader(entity, project).MaterialMap;
        }
        public static void SetMaterialMap(Melmedex.Core.DataModel.DataReference entity, object MaterialMap, Melmedex.Core.DataModel.ProjectSystem.Project project) {
            new Melmedex.EngineeringData.Commands.TransferMapDataManagerEntityWriter(entity, project).MaterialMap = MaterialMap;
        }
    }
}
