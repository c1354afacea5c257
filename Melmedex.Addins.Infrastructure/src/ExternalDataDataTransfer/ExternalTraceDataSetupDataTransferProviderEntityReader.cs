namespace Melmedex.Addins.Infrastructure.ExternalDataDataTransfer
{
    using Melmedex.Core.DataModel;
    using Melmedex.Core.DataModel.ProjectSystem;
    using System;
    using System.CodeDom.Compiler;
    
    
    /// <summary>
    /// Provides strongly typed access to properties on entities of the schema type
    /// ExternalTraceDataSetupDataTransferProvider.
    /// </summary>
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class ExternalTraceDataSetupDataTransferProviderEntityReader
    {

        /// <summary>
        /// The ADF type string for the entity type ExternalTraceDataSetupDataTransferProvider.
        /// </summary>
        public const string TypeString = "ExternalTraceDataSetupDataTransferProvider";
        
        /// <summary>
        /// Underlying DataModelObject that contains the entity data.
        /// </summary>
        protected readonly DataReference _entity;

        private readonly IReadDataModel _project;
    
        /// <summary>
        /// Creates an accessor instance.
        /// </summary>
        /// <param name="entityReference">This <see cref="DataModelObject" /> must refer to an
        /// entity of the correct type.</param>
        /// <param name="project"></param>
        public ExternalTraceDataSetupDataTransferProviderEntityReader(DataReference entityReference, IReadDataModel project)
        {
            if (entityReference.Type != ExternalTraceDataSetupDataTransferProviderEntityReader.TypeString)
            {
                throw new ArgumentException(
                    string.Concat("Expected entity of type ExternalTraceDataSetupDataTransferProvider, got ", entityReference.DataIdentifier),
                    "entityReference");
            }
            this._entity = entityReference;
            _project = project;
        }
    }
}
