namespace Melmedex.EngineeringData.Commands.CurveFitting
{
    using System;
    using System.CodeDom.Compiler;
    using Melmedex.Core.DataModel;
    using Melmedex.Core.DataModel.ProjectSystem;

    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class DeleteCurveFittingEntityReader
    {
        public const string TypeString = "DeleteCurveFitting";

        public DeleteCurveFittingEntityReader(Melmedex.Core.DataModel.DataReference entityReference, Melmedex.Core.DataModel.ProjectSystem.IReadDataModel project)
        {
            if (entityReference.Type != TypeString)
            {
                throw new ArgumentException($"Expected entity of type DeleteCurveFitting, got {entityReference.DataIdentifier}", "entityReference");
            }
            _entity = entityReference;
            _project = project;
        }
        
        protected readonly Melmedex.Core.DataModel.DataReference _entity;
        private readonly Melmedex.Core.DataModel.ProjectSystem.IReadDataModel _project;
    }
}
