namespace Melmedex.EngineeringData.Commands
{
    using System;
    using System.CodeDom.Compiler;
    using Melmedex.Core.DataModel;
    using Melmedex.Core.DataModel.ProjectSystem;

    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class GetChartDataQueryEntityReader
    {
        public const string TypeString = "GetChartDataQuery";

        protected readonly DataReference _entity;
        private readonly IReadDataModel _project;

        /// <summary>
        /// Initializes a new instance of the <see cref="GetChartDataQueryEntityReader"/> class.
        /// </summary>
        /// <param name="entityReference">The data reference for the entity to read.</param>
        /// <param name="project">The associated project.</param>
        public GetChartDataQueryEntityReader(DataReference entityReference, IReadDataModel project)
        {
            if (entityReference.Type != TypeString)
            {
                throw new ArgumentException("entityReference", "Expected entity of type GetChartDataQuery, got " + entityReference.DataIdentifier);
            }

            _entity = entityReference;
            _project = project;
        }
    }

}
