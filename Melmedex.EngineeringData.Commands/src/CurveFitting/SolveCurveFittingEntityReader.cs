namespace Melmedex.EngineeringData.Commands.CurveFitting
{
    using System;
    using System.CodeDom.Compiler;
    using Melmedex.Core.DataModel;
    using Melmedex.Core.DataModel.ProjectSystem;

    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class SolveCurveFittingEntityReader
    {
        public const string TypeString = "SolveCurveFitting";

        public SolveCurveFittingEntityReader(Melmedex.Core.DataModel.DataReference entityReference, Melmedex.Core.DataModel.ProjectSystem.IReadDataModel project)
        {
            if (entityReference.Type != TypeString)
            {
                throw new ArgumentException($"Expected entity of type SolveCurveFitting, got {entityReference.DataIdentifier}", "entityReference");
            }
            _entity = entityReference;
            _project = project;
        }
        
        protected readonly Melmedex.Core.DataModel.DataReference _entity;
        private readonly Melmedex.Core.DataModel.ProjectSystem.IReadDataModel _project;
    }
}
