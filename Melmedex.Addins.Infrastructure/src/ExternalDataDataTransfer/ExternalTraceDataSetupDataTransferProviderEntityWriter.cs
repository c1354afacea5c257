namespace Melmedex.Addins.Infrastructure.ExternalDataDataTransfer
{
    using Melmedex.Core.DataModel;
    using Melmedex.Core.DataModel.ProjectSystem;
    using System.CodeDom.Compiler;
    
    
    /// <summary>
    /// Provides strongly typed access to get and set properties on entities of the schema
    /// type ExternalTraceDataSetupDataTransferProvider.
    /// </summary>
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class ExternalTraceDataSetupDataTransferProviderEntityWriter
        : ExternalTraceDataSetupDataTransferProviderEntityReader
    {
        private readonly Project _project;

        /// <summary>
        /// Creates an accessor instance.
        /// </summary>
        /// <param name="entityReference">This <see cref="Entity" /> must refer to an
        /// entity of the correct type.</param>
        /// <param name="project"></param>
        public ExternalTraceDataSetupDataTransferProviderEntityWriter(DataReference entityReference, Project project) : 
                base(entityReference, project)
        {
            this._project = project;
        }
    }
}
