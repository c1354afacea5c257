namespace Melmedex.EngineeringData.Commands
{
    using Melmedex.Core.DataModel;
    using Melmedex.Core.DataModel.ProjectSystem;
    using Melmedex.EngineeringData.DataModel;
    using Melmedex.EngineeringData.State;
    using System.CodeDom.Compiler;
    
    
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class CreatePropertyDataVariableEntityWriter : CreatePropertyDataVariableEntityReader
    {
        
        private readonly Project _project;
        
        public CreatePropertyDataVariableEntityWriter(DataReference entityReference, Project project) : 
                base(entityReference, project)
        {
            _project = project;
        }
    }
}
