namespace Melmedex.EngineeringData.Commands
{
    using System.CodeDom.Compiler;
    using Melmedex.Core.Commands;
    using Melmedex.Core.DataModel;
    using Melmedex.Core.DataModel.ProjectSystem;

    /// <summary>
    /// Read/write-access domain-specific entity invoker for command CreateDataProvider.
    /// </summary>
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class CreateDataProviderEntityWriter : CreateDataProviderEntityReader
    {
        /// <summary>
        /// Project in which the entity resides.
        /// </summary>
        private readonly Project _project;

        /// <summary>
        /// Constructs a new model based on an entity reference and a context.
        /// </summary>
        /// <param name="entityReference">The entity to target.</param>
        /// <param name="project">The project that owns the entity.</param>
        public CreateDataProviderEntityWriter(DataReference entityReference, Project project): base(entityReference, project)
        {
            this._project = project;
        }
    }
}
