namespace Melmedex.Addins.Infrastructure.ExternalDataDataTransfer
{
    using Melmedex.Core.DataModel;
    using Melmedex.Core.DataModel.ProjectSystem;
    using System;
    using System.CodeDom.Compiler;
    
    
    /// <summary>
    /// Provides strongly typed access to properties on entities of the schema type
    /// ExternalModelOutputProvider.
    /// </summary>
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class ExternalModelOutputProviderEntityReader
    {
        /// <summary>
        /// The ADF type string for the entity type ExternalModelOutputProvider.
        /// </summary>
        public const string TypeString = "ExternalModelOutputProvider";
        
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
        public ExternalModelOutputProviderEntityReader(DataReference entityReference, IReadDataModel project)
        {
            if (entityReference.Type != ExternalModelOutputProviderEntityReader.TypeString)
            {
                throw new ArgumentException(
                    string.Concat("Expected entity of type ExternalModelOutputProvider, got ", entityReference.DataIdentifier),
                    "entityReference");
            }
            this._entity = entityReference;
            _project = project;
        }
    
        /// <summary>
        ///  Gets whether upon acquiring external data, the design point should be marked
        /// as modified since last save.
        /// </summary>
        public bool SignalModifiedDuringAcquire
        {
            get
            {
                return (bool)this._project.GetProperty(this._entity, "SignalModifiedDuringAcquire");
            }
        }

        /// <summary>
        /// Gets the value of the property SignalModifiedDuringAcquire on the given
        /// entity. Provided as a faster alternative to constructing an accessor object
        /// in cases where only one property is needed.
        /// </summary>
        /// <param name="entity">A DataModelObject that refers to an entity that has the
        /// property.</param>
        /// <param name="project">Project object.</param>
        /// <returns></returns>
        public static bool GetSignalModifiedDuringAcquire(DataReference entity, IReadDataModel project)
        {
            ExternalModelOutputProviderEntityReader accessor = new ExternalModelOutputProviderEntityReader(entity, project);
            return accessor.SignalModifiedDuringAcquire;
        }

        /// <summary>
        /// Sets the value of the property SignalModifiedDuringAcquire on the
        /// given entity. Provided as a faster alternative to constructing an
        /// accessor object in cases where only one property is needed.
        /// </summary>
        /// <param name="entity">A DataModelObject that refers to an entity that has the
        /// property.</param>
        /// <param name="SignalModifiedDuringAcquire"></param>
        public static void SetSignalModifiedDuringAcquire(DataReference entity, bool SignalModifiedDuringAcquire, Project project)
        {
            ExternalModelOutputProviderEntityWriter accessor = new ExternalModelOutputProviderEntityWriter(entity, project);
            accessor.SignalModifiedDuringAcquire = SignalModifiedDuringAcquire;
        }
    }
}
