namespace Melmedex.EngineeringData.Commands
{
    using Melmedex.Core.DataModel;
    using Melmedex.Core.DataModel.ProjectSystem;
    using Melmedex.EngineeringData.DataModel;
    using System.CodeDom.Compiler;
    
    
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class CreateMaterialPropertyToMigrateToSNCurveEntityWriter : CreateMaterialPropertyToMigrateToSNCurveEntityReader
    {
        
        private readonly Project _project;
        
        public CreateMaterialPropertyToMigrateToSNCurveEntityWriter(DataReference entityReference, Project project) : 
                base(entityReference, project)
        {
            _project = project;
        }
    }
}
