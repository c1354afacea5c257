using System;
using System.CodeDom.Compiler;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
namespace Melmedex.EngineeringData.Commands.ResponseFunction
{
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class RemoveResponseTestDataEntityWriter : RemoveResponseTestDataEntityReader
    {
        public RemoveResponseTestDataEntityWriter(DataReference entityReference, Project project)
            : base(entityReference, project)
        {
            _project = project;
        }
        //Type related stuff
        private readonly Project _project;
    }
}
