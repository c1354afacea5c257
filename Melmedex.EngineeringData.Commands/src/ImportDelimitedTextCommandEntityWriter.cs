namespace Melmedex.EngineeringData.Commands
{
    using System.CodeDom.Compiler;

    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class ImportDelimitedTextCommandEntityWriter : ImportDelimitedTextCommandEntityReader
    {
        private readonly Melmedex.Core.DataModel.ProjectSystem.Project _project;

        public ImportDelimitedTextCommandEntityWriter(Melmedex.Core.DataModel.DataReference entityReference, Melmedex.Core.DataModel.ProjectSystem.Project project)
            : base(entityReference, project)
        {
            _project = project;
        }
    }
}
