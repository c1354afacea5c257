#pragma warning disable 1591
namespace Melmedex.Polyflow {
    using Melmedex.Core.DataModel;
    using Melmedex.Core.DataModel.ProjectSystem;
    using Melmedex.Core.Units;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
    public class PolyflowPostUpdateWatcherEntityWriter : PolyflowPostUpdateWatcherEntityReader {
        
        private readonly Project _project;
        
        public PolyflowPostUpdateWatcherEntityWriter(DataReference entityReference, Project project) : 
                base(entityReference, project) {
            _project = project;
        }
    }
}
