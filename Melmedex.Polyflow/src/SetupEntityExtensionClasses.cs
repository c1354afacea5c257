namespace Melmedex.Polyflow
{
    using Melmedex.Core.DataModel;
    using System.CodeDom.Compiler;

    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class PolyflowTransferMeshEntityWriter: PolyflowTransferMeshEntityReader
    {
        readonly Melmedex.Core.DataModel.ProjectSystem.Project _project;
        public PolyflowTransferMeshEntityWriter(DataReference entityReference, Melmedex.Core.DataModel.ProjectSystem.Project project) : base(entityReference, project)
        {
            _project = project;
        }

    }

    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class PolyfuseSetupEntityWriter: PolyfuseSetupEntityReader
    {
        readonly Melmedex.Core.DataModel.ProjectSystem.Project _project;
        public PolyfuseSetupEntityWriter(DataReference entityReference, Melmedex.Core.DataModel.ProjectSystem.Project project) : base(entityReference, project)
        {
            _project = project;
        }

    }

    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class PolymatSetupEntityWriter: PolymatSetupEntityReader
    {
        readonly Melmedex.Core.DataModel.ProjectSystem.Project _project;
        public PolymatSetupEntityWriter(DataReference entityReference, Melmedex.Core.DataModel.ProjectSystem.Project project) : base(entityReference, project)
        {
            _project = project;
        }

    }

}
