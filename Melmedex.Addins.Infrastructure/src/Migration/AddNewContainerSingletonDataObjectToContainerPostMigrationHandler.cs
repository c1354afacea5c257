namespace Melmedex.Addins.Infrastructure.Migration
{
    #region Using Directives

    using System;
    using System.Collections.Generic;

    using Melmedex.Addins.Infrastructure.Interfaces;
    using Melmedex.Addins.Infrastructure.Utilities;
    using Melmedex.Core.Addins;
    using Melmedex.Core.Commands;
    using Melmedex.Core.DataModel.DataObjects;
    using Melmedex.Core.DataModel.ProjectSystem;
    using Melmedex.Core.Persistence;

    #endregion

    /// <summary>
    /// For legacy files, migrates by creating a single instance of the type in an existing container if one
    /// doesn't already exist. This ensures that any existing files through migration are set up with the new type(s)
    /// needed by the newer version of a solution that has been upgraded.
    /// </summary>
    /// <typeparam name="T">
    /// Type of the data object that is going to be added as part of this migration step
    /// </typeparam>
    public abstract class AddNewContainerSingletonDataObjectToContainerPostMigrationHandler<T> : IPostMigrationStep where T : DataObject
    {
        /// <summary>
        /// Type of the container to add singleton to
        /// </summary>
        private readonly string containerType;

        /// <summary>
        /// Initializes a new instance of the AddNewContainerSingletonDataObjectToContainerPostMigrationHandler class
        /// </summary>
        /// <param name="containerType">
        /// Type of container to add the singleton to
        /// </param>
        protected AddNewContainerSingletonDataObjectToContainerPostMigrationHandler(string containerType)
        {
            // An empty type is rejected because it is used to look up containers by type.
            if (string.IsNullOrEmpty(containerType))
            {
                throw new ArgumentNullException("containerType");
            }

            this.containerType = containerType;
        }

        #region IPostMigrationStep implementation

        /// <summary>
        /// Performs post migration of specific type by checking for any of the target containers that need a singleton data object 
        /// for the new file version. If it is not present, it is created.
        /// </summary>
        /// <param name="context">
        /// Additional contextual information for the persistence tasks
        /// </param>
        /// <param name="scope">
        /// Represent the persistence scope defined by values from the enumeration PersistenceScope
        /// </param>
        /// <param name="persistableAddin">
        /// Represent the persistable addin that is being migrated
        /// </param>
        /// <param name="containerKey">
        /// Container key of the project mechanical containers
        /// </param>
        public void Migrate(PersistenceContext context, PersistenceScope scope, PersistableAddinBase persistableAddin, ContainerKey containerKey)
        {
            // Only the command context and the container key are used; scope and persistableAddin
            // are ignored.
            Migrate(context.CommandContext, containerKey);
        }

        #endregion

        /// <summary>
        /// Loops through the collection and add the created object into it if it doesn't already exist
        /// </summary>
        /// <param name="context">
        /// Full context for performing the operation
        /// </param>
        /// <param name="containerKey">
        /// Container key of the project mechanical containers
        /// </param>
        protected void Migrate(IFullContext context, ContainerKey containerKey)
        {
            // Every reference is resolved and cast to DataObjectContainer; a container object of
            // any other type makes the cast throw.
            IEnumerable<DataObjectContainer> containerCollection = FunctionalOperations.MapWithTypeChange<DataContainerReference, DataObjectContainer>(
                cReference => (DataObjectContainer)context.Project.GetContainerObject(cReference, containerKey),
                context.Project.GetContainersByType(containerType));

            // Keeping the collection step separate lets derived types pass in a container set they
            // build themselves.
            MigrateContainerCollection(context, containerCollection);
        }

        /// <summary>
        /// Loops through every container type and add the created object into it if it doesn't already exist
        /// </summary>
        /// <param name="context">
        /// Full context for performing the operation
        /// </param>
        /// <param name="containerCollection">
        /// Collection of container type which requires addition of certain container migration object 
        /// </param>
        protected void MigrateContainerCollection(IFullContext context, IEnumerable<DataObjectContainer> containerCollection)
        {
            // Get only those containers that don't already have the singleton data object defined
            IEnumerable<DataObjectContainer> migratableContainers = FunctionalOperations.Filter<DataObjectContainer>(
                cObject => cObject.GetDataObjectsByType<T>().Count == 0, containerCollection);

            // now go through them and create the data object and add it
            FunctionalOperations.Iterate<DataObjectContainer>(cObject => CallDerivedCreateDataObject(context, cObject), migratableContainers);
        }
        #region Private Methods

        /// <summary>
        /// Calls the CreateDataObject() method
        /// </summary>
        /// <param name="context">
        /// Full context for performing the operation
        /// </param>
        /// <param name="dataObjectContainer">
        /// Data object container where the data object is going to be created
        /// </param>
        private void CallDerivedCreateDataObject(IFullContext context, DataObjectContainer dataObjectContainer)
        {
            // The write lock is held only while one container's object is created, and the using
            // block releases it even if creation throws.
            using (context.ContainerWriteLock(dataObjectContainer.ContainerReference))
            {
                CreateDataObject(context, dataObjectContainer);
            }
        }
        
        /// <summary>
        /// Create the specific data object in a data object container that are going to be migrated
        /// </summary>
        /// <param name="context">
        /// Full context for performing the operation
        /// </param>
        /// <param name="dataObjectContainer">
        /// Data object container where the data object is going to be created
        /// </param>
        protected abstract void CreateDataObject(IFullContext context, DataObjectContainer dataObjectContainer);
        #endregion
    }
}
