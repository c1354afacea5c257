namespace Melmedex.EngineeringData.Commands
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
    public class DeleteMixtureEntityWriter : DeleteMixtureEntityReader
    {
        private readonly Melmedex.Core.DataModel.ProjectSystem.Project _project;

        public DeleteMixtureEntityWriter(Melmedex.Core.DataModel.DataReference entityReference, Melmedex.Core.DataModel.ProjectSystem.Project project)
            : base(entityReference, project)
        {
            _project = project;
        }
    }
}
