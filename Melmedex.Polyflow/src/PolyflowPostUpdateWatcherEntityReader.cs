#pragma warning disable 1591
namespace Melmedex.Polyflow {
    using System;
    using Melmedex.Core.DataModel;
    using Melmedex.Core.DataModel.ProjectSystem;
    using Melmedex.Core.Units;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
    public class PolyflowPostUpdateWatcherEntityReader {
        
        public const string TypeString = "PolyflowPostUpdateWatcher";
        
        protected readonly DataReference _entity;
        
        private readonly IReadDataModel _project;
        
        public PolyflowPostUpdateWatcherEntityReader(DataReference entityReference, IReadDataModel project) {
            if ((entityReference.Type != TypeString)) {
                throw new System.ArgumentException(("Expected entity of type PolyflowPostUpdateWatcher, got " + entityReference.DataIdentifier.ToString()), "entityReference");
            }
            _entity = entityReference;
            _project = project;
        }
    }
}
