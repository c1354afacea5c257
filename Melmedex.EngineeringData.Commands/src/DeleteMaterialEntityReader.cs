namespace Melmedex.EngineeringData.Commands
{
    using Melmedex.EngineeringData.Commands;


    using System;




    [System.CodeDom.Compiler.GeneratedCodeAttribute("Melmedex.Core.CodeGeneration", "0.0")]
    public class DeleteMaterialEntityReader
    {
        public const string TypeString = "DeleteMaterial";
        protected readonly Melmedex.Core.DataModel.DataReference _entity;
        private readonly Melmedex.Core.DataModel.ProjectSystem.IReadDataModel _project;

        public DeleteMaterialEntityReader(Melmedex.Core.DataModel.DataReference entityReference, Melmedex.Core.DataModel.ProjectSystem.IReadDataModel project)
        {
            if (entityReference.Type != TypeString)
            {
                throw new System.ArgumentException("Expected entity of type DeleteMaterial, got " + entityReference.DataIdentifier, "entityReference");
            }
            this._entity = entityReference;
            this._project = project;
        }
    }
}
