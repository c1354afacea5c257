namespace Melmedex.EngineeringData.Commands
{
    using System.CodeDom.Compiler;

    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class GetMaterialPropertyDataQueryEntityWriter : GetMaterialPropertyDataQueryEntityReader
    {
        private readonly Melmedex.Core.DataModel.ProjectSystem.Project _project;

        public GetMaterialPropertyDataQueryEntityWriter(Melmedex.Core.DataModel.DataReference entityReference, Melmedex.Core.DataModel.ProjectSystem.Project project)
            : base(entityReference, project)
        {
            _project = project;
        }
    }
}
