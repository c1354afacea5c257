using System;
using System.CodeDom.Compiler;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
namespace Melmedex.EngineeringData.Commands.ResponseFunction
{
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class AddResponseTestDataEntityWriter : AddResponseTestDataEntityReader
    {
        public AddResponseTestDataEntityWriter(DataReference entityReference, Project project)
            : base(entityReference, project)
        {
            _project = project;
        }
        //Type related stuff
        private readonly Project _project;
    }
}
