using System;
using System.CodeDom.Compiler;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
namespace Melmedex.EngineeringData.Commands.ResponseFunction
{
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class RemoveResponseTestDataEntityReader
    {
        public RemoveResponseTestDataEntityReader(DataReference entityReference, IReadDataModel project)
        {
            if (entityReference.Type != TypeString)
                throw new ArgumentException("entityReference", "Expected entity of type RemoveResponseTestData, got " + entityReference.DataIdentifier);

            _entity = entityReference;
            _project = project;
        }
        //Type related stuff
        public const string TypeString = "RemoveResponseTestData";
        protected readonly DataReference _entity;
        private readonly IReadDataModel _project;
    }
}
