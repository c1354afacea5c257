#pragma warning disable 1591

namespace Melmedex.Addins.Infrastructure.SystemCouplingDataTransfer.SystemCouplingDataTransferProvider
{
    using System;
    using System.CodeDom.Compiler;
    using Melmedex.Core.DataModel;
    using Melmedex.Core.DataModel.ProjectSystem;

    /// <summary>
    /// Entity reader for SystemCouplingSetupDataTransferProvider
    /// </summary>
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class SystemCouplingSetupDataTransferProviderEntityReader
    {
        /// <summary>
        /// TypeString for SystemCouplingSetupDataTransferProvider
        /// </summary>
        public const string TypeString = "SystemCouplingSetupDataTransferProvider";

        /// <summary>
        /// Underlying entity reference
        /// </summary>
        protected readonly DataReference _entity;

        /// <summary>
        /// Reference to underlying project
        /// </summary>
        private readonly IReadDataModel _project;

        /// <summary>
        /// Constructor for SystemCouplingSetupDataTransferProviderEntityReader
        /// </summary>
        /// <param name="entityReference">Entity reference wrapped by the reader</param>
        /// <param name="project">Reference to the project</param>
        public SystemCouplingSetupDataTransferProviderEntityReader(DataReference entityReference, IReadDataModel project)
        {
            if (entityReference.Type != TypeString)
            {
                throw new ArgumentException("Expected entity of type SystemCouplingSetupDataTransferProvider, got " + entityReference.DataIdentifier, "entityReference");
            }

            _entity = entityReference;
            _project = project;
        }
    }

    /// <summary>
    /// Entity Writer for SystemCouplingSetupDataTransferProvider
    /// </summary>
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class SystemCouplingSetupDataTransferProviderEntityWriter : SystemCouplingSetupDataTransferProviderEntityReader
    {
        /// <summary>
        /// Reference to underlying project
        /// </summary>
        private readonly Project _project;

        /// <summary>
        /// Constructor for SystemCouplingSetupDataTransferProviderEntityWriter
        /// </summary>
        /// <param name="entityReference">Entity reference wrapped by the writer</param>
        /// <param name="project">Reference to the project</param>
        public SystemCouplingSetupDataTransferProviderEntityWriter(DataReference entityReference, Project project)
        : base(entityReference, project)
        {
            _project = project;
        }
    }

    /// <summary>
    /// Entity reader for SystemCouplingSolutionDataTransferProvider
    /// </summary>
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class SystemCouplingSolutionDataTransferProviderEntityReader
    {
        /// <summary>
        /// TypeString for SystemCouplingSolutionDataTransferProvider
        /// </summary>
        public const string TypeString = "SystemCouplingSolutionDataTransferProvider";

        /// <summary>
        /// Underlying entity reference
        /// </summary>
        protected readonly DataReference _entity;

        /// <summary>
        /// Reference to underlying project
        /// </summary>
        private readonly IReadDataModel _project;

        /// <summary>
        /// Constructor for SystemCouplingSolutionDataTransferProviderEntityReader
        /// </summary>
        /// <param name="entityReference">Entity reference wrapped by the reader</param>
        /// <param name="project">Reference to the project</param>
        public SystemCouplingSolutionDataTransferProviderEntityReader(DataReference entityReference, IReadDataModel project)
        {
            if (entityReference.Type != TypeString)
            {
                throw new ArgumentException("Expected entity of type SystemCouplingSolutionDataTransferProvider, got " + entityReference.DataIdentifier, "entityReference");
            }

            _entity = entityReference;
            _project = project;
        }
    }

    /// <summary>
    /// Entity Writer for SystemCouplingSolutionDataTransferProvider
    /// </summary>
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class SystemCouplingSolutionDataTransferProviderEntityWriter : SystemCouplingSolutionDataTransferProviderEntityReader
    {
        /// <summary>
        /// Reference to underlying project
        /// </summary>
        private readonly Project _project;

        /// <summary>
        /// Constructor for SystemCouplingSolutionDataTransferProviderEntityWriter
        /// </summary>
        /// <param name="entityReference">Entity reference wrapped by the writer</param>
        /// <param name="project">Reference to the project</param>
        public SystemCouplingSolutionDataTransferProviderEntityWriter(DataReference entityReference, Project project)
        : base(entityReference, project)
        {
            _project = project;
        }
    }
}

#pragma warning restore 1591
