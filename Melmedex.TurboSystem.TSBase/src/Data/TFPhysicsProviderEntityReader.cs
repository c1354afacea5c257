using System;
using System.CodeDom.Compiler;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;

namespace Melmedex.TurboSystem.TSBase.Data
{
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class TFPhysicsProviderEntityReader
    {
        public const string TypeString = "TFPhysicsProvider";

        protected readonly Melmedex.Core.DataModel.DataReference _entity;

        private readonly IReadDataModel _project;

        public TFPhysicsProviderEntityReader(DataReference entityReference, IReadDataModel project)
        {
            if (entityReference.Type != TFPhysicsProviderEntityReader.TypeString)
                throw new ArgumentException("Expected entity of type TFPhysicsProvider, got " + entityReference.DataIdentifier, "entityReference");

            _entity = entityReference;
            _project = project;
        }
    }
}
