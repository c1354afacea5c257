#pragma warning disable 1591
namespace Melmedex.Polyflow {
    using Melmedex.Core.DataModel;
    using Melmedex.Core.DataModel.ProjectSystem;
    using Melmedex.Core.Model;
    using Melmedex.Core.Runtime;
    using Melmedex.Core.Units;
    using Melmedex.Utility.ObjectModel;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
    public class PolyflowPostUpdateWatcherEntityWriter : PolyflowPostUpdateWatcherEntityReader {
        
        private readonly Project _project;
        
        public PolyflowPostUpdateWatcherEntityWriter(DataReference entityReference, Project project) : 
                base(entityReference, project) {
            _project = project;
        }
    }
}
