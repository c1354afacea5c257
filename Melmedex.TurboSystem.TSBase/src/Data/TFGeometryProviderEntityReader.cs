using System;
using System.CodeDom.Compiler;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;

namespace Melmedex.TurboSystem.TSBase.Data
{
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class TFGeometryProviderEntityReader
    {
        public const string TypeString = "TFGeometryProvider";

        protected readonly Melmedex.Core.DataModel.DataReference _entity;

        private readonly IReadDataModel _project;

        public TFGeometryProviderEntityReader(DataReference entityReference, IReadDataModel project)
        {
            if (entityReference.Type != TFGeometryProviderEntityReader.TypeString)
                throw new ArgumentException("Expected entity of type TFGeometryProvider, got " + entityReference.DataIdentifier, "entityReference");

            _entity = entityReference;
            _project = project;
        }
    }
}
