using System;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;

namespace Melmedex.TurboSystem.TSBase.Data
{
    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class TurboSetupEntityReader
    {
        public const String TypeString = "TurboSetup";
    
        protected readonly DataReference _entity;
        private readonly IReadDataModel _project;
    
        public TurboSetupEntityReader(DataReference entityReference, IReadDataModel project)
        {
            if (entityReference.Type != TypeString)
            {
                throw new ArgumentException("Expected entity of type TurboSetup, got " +
                                            entityReference.DataIdentifier,
                                            "entityReference");
            }
            _entity = entityReference;
            _project = project;
        }
    }
}
