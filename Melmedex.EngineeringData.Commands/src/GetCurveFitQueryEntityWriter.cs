namespace Melmedex.EngineeringData.Commands
{
    using System.CodeDom.Compiler;
    using Melmedex.Core.DataModel;
    using Melmedex.Core.DataModel.ProjectSystem;

    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class GetCurveFitQueryEntityWriter : GetCurveFitQueryEntityReader
    {
        private readonly Project _project;

        /// <summary>
        /// Initializes a new instance of the <see cref="GetCurveFitQueryEntityWriter"/> class.
        /// </summary>
        /// <param name="entityReference">The data reference for the entity to modify.</param>
        /// <param name="project">The associated project.</param>
        public GetCurveFitQueryEntityWriter(DataReference entityReference, Project project) : base(entityReference, project)
        {
            _project = project;
        }
    }
}
