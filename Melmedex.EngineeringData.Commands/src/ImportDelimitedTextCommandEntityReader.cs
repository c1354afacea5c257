namespace Melmedex.EngineeringData.Commands {
  using System;
  using System.ServiceModel;
  using System.Security.Policy;
  
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration","0.0")]
        public class ImportDelimitedTextCommandEntityReader
        {
          public const string TypeString = "ImportDelimitedTextCommand";
          protected readonly Melmedex.Core.DataModel.DataReference _entity;
          private readonly Melmedex.Core.DataModel.ProjectSystem.IReadDataModel _project;
          public ImportDelimitedTextCommandEntityReader(Melmedex.Core.DataModel.DataReference entityReference, Melmedex.Core.DataModel.ProjectSystem.IReadDataModel project) 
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
