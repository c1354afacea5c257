namespace Melmedex.EngineeringData.Commands
{
    using Melmedex.Core.DataModel;
    using Melmedex.Core.DataModel.ProjectSystem;
    using Melmedex.EngineeringData.DataModel;
    using System.CodeDom.Compiler;
    
    
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class CreateMaterialPropertyDataEntityWriter : CreateMaterialPropertyDataEntityReader
    {
        
        private readonly Project _project;
        
        public CreateMaterialPropertyDataEntityWriter(DataReference entityReference, Project project) : 
                base(entityReference, project)
        {
            _project = project;
        }
    }
}
