namespace Melmedex.EngineeringData.Commands {
  using System;
  using System.ServiceModel;
  using System.Security.Policy;
  
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration","0.0")]
        public class GetMaterialVariableQueryEntityReader
        {
          public const string TypeString = "GetMaterialVariableQuery";
          protected readonly Melmedex.Core.DataModel.DataReference _entity;
          private readonly Melmedex.Core.DataModel.ProjectSystem.IReadDataModel _project;
          public GetMaterialVariableQueryEntityReader(Melmedex.Core.DataModel.DataReference entityReference, Melmedex.Core.DataModel.ProjectSystem.IReadDataModel project) 
          {
            if (entityReference.Type != TypeString)
            {
              throw new ArgumentException("entityReference", "Expected entity of type "+ TypeString + ", got " + entityReference.DataIdentifier.ToString());
            }
            _entity = entityReference;
            _project = project;
          }
          
          }
}
