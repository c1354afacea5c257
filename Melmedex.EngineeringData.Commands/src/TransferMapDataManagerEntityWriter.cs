using System.Collections.Generic;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem; 

namespace Melmedex.EngineeringData.Commands {
    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class TransferMapDataManagerEntityWriter : Melmedex.EngineeringData.Commands.TransferMapDataManagerEntityReader {
        private readonly Melmedex.Core.DataModel.ProjectSystem.Project _project;
        public TransferMapDataManagerEntityWriter(Melmedex.Core.DataModel.DataReference entityReference, Melmedex.Core.DataModel.ProjectSystem.Project project)
          : base(entityReference, project) {
            _project = project; 
        }
        public new object MaterialMap {
            get {
                return base.MaterialMap;
            }
            set {
                var properties = new Dictionary<string, object>();
                properties.Add("MaterialMap", value);
                _project.SetProperties(_entity, properties); 
            }
        }
    }
}
