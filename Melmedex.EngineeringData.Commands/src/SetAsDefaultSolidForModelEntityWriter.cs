using System.CodeDom.Compiler;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;

namespace Melmedex.EngineeringData.Commands
{
    [GeneratedCode ("Melmedex.Core.CodeGeneration" , "0.0")]
    public class SetAsDefaultSolidForModelEntityWriter : SetAsDefaultSolidForModelEntityReader
    {
        // Read-Write Members.
        
        private readonly Melmedex.Core.DataModel.ProjectSystem.Project _project;
        
        public SetAsDefaultSolidForModelEntityWriter (Melmedex.Core.DataModel.DataReference entityReference, Melmedex.Core.DataModel.ProjectSystem.Project project) : base(entityReference, project)
        {
            _project = project;
        }
    }
}
