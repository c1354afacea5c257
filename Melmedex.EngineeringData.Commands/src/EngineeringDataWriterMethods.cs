using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using System.CodeDom.Compiler;

namespace Melmedex.EngineeringData.Commands
{
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class DeleteMaterialEntityWriter : DeleteMaterialEntityReader
    {
        private readonly Project _project;
    
        public DeleteMaterialEntityWriter(DataReference entityReference, Project project) : base(entityReference, project)
        {
            _project = project;
        }
    }
    
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class DeleteMaterialDeprecatedEntityWriter : DeleteMaterialDeprecatedEntityReader
    {
        private readonly Project _project;
    
        public DeleteMaterialDeprecatedEntityWriter(DataReference entityReference, Project project) : base(entityReference, project)
        {
            _project = project;
        }
    }
    
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class DeleteMaterialPropertyEntityWriter : DeleteMaterialPropertyEntityReader
    {
        private readonly Project _project;
    
        public DeleteMaterialPropertyEntityWriter(DataReference entityReference, Project project) : base(entityReference, project)
        {
            _project = project;
        }
    }
    
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class DeleteMaterialPropertyDeprecatedEntityWriter : DeleteMaterialPropertyDeprecatedEntityReader
    {
        private readonly Project _project;
    
        public DeleteMaterialPropertyDeprecatedEntityWriter(DataReference entityReference, Project project) : base(entityReference, project)
        {
            _project = project;
        }
    }
    
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class DeleteMaterialPropertyDataEntityWriter : DeleteMaterialPropertyDataEntityReader
    {
        private readonly Project _project;
    
        public DeleteMaterialPropertyDataEntityWriter(DataReference entityReference, Project project) : base(entityReference, project)
        {
            _project = project;
        }
    }
    
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class DeleteMaterialPropertyDataDeprecatedEntityWriter : DeleteMaterialPropertyDataDeprecatedEntityReader
    {
        private readonly Project _project;
    
        public DeleteMaterialPropertyDataDeprecatedEntityWriter(DataReference entityReference, Project project) : base(entityReference, project)
        {
            _project = project;
        }
    }
    
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class DeletePropertyDataVariableEntityWriter : DeletePropertyDataVariableEntityReader
    {
        private readonly Project _project;
    
        public DeletePropertyDataVariableEntityWriter(DataReference entityReference, Project project) : base(entityReference, project)
        {
            _project = project;
        }
    }
}
