using System;
using System.CodeDom.Compiler;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;

namespace Melmedex.TurboSystem.TSBase.Data
{
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class PerformanceMapEntityReader
    {
        public const string TypeString = "PerformanceMap";

        protected readonly Melmedex.Core.DataModel.DataReference _entity;

        private readonly IReadDataModel _project;

        public PerformanceMapEntityReader(DataReference entityReference, IReadDataModel project)
        {
            if (entityReference.Type != PerformanceMapEntityReader.TypeString)
                throw new ArgumentException("Expected entity of type PerformanceMap, got " + entityReference.DataIdentifier, "entityReference");

            _entity = entityReference;
            _project = project;
        }
    }
}
