namespace Melmedex.EngineeringData.Commands
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
    public class ValidateMaterialPropertyDataEntityWriter : ValidateMaterialPropertyDataEntityReader
    {
        private readonly Melmedex.Core.DataModel.ProjectSystem.Project _project;

        public ValidateMaterialPropertyDataEntityWriter(Melmedex.Core.DataModel.DataReference entityReference, Melmedex.Core.DataModel.ProjectSystem.Project project)
            : base(entityReference, project)
        {
            _project = project;
        }
    }
}
