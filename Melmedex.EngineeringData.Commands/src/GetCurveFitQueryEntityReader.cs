namespace Melmedex.EngineeringData.Commands
{
    using System;
    using System.CodeDom.Compiler;
    using Melmedex.Core.DataModel;
    using Melmedex.Core.DataModel.ProjectSystem;

    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class GetCurveFitQueryEntityReader
    {
        public const string TypeString = "GetCurveFitQuery";

        protected readonly DataReference _entity;
        private readonly IReadDataModel _project;

        /// <summary>
        /// Initializes a new instance of the <see cref="GetCurveFitQueryEntityReader"/> class.
        /// </summary>
        /// <param name="entityReference">The data reference for the entity to read.</param>
        /// <param name="project">The associated project.</param>
        public GetCurveFitQueryEntityReader(DataReference entityReference, IReadDataModel project)
        {
            if (entityReference.Type != TypeString)
            {
                throw new ArgumentException("entityReference", "Expected entity of type GetCurveFitQuery, got " + entityReference.DataIdentifier);
            }

            _entity = entityReference;
            _project = project;
        }
    }

}
