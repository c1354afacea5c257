using Melmedex.Addins.Infrastructure.Interfaces;
using Melmedex.Addins.Infrastructure.Solving.Data;
using Melmedex.Addins.Infrastructure.Utilities;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.Persistence;
using Melmedex.JobManager.Data;
using System.Collections.Generic;

namespace Melmedex.Addins.Infrastructure.Migration
{
    /// <summary>
    /// Handler for migration of container objects. This migration handler adds the ExpertProperties
    /// data object to the containers if they are not present.
    /// </summary>
    public class AddExpertPropertiesToContainerMigrationHandler : IPostMigrationStep
    {
        /// <summary>
        /// Run modes passed to every ExpertProperties object this handler creates.
        /// </summary>
        private readonly JobRunMode supportedRunModes;
        private readonly string containerType;

        /// <summary>
        /// Sets the default supporting runmodes to the ones the solver tasks report: Foreground, ForegroundJob, RSM.
        /// </summary>
        public AddExpertPropertiesToContainerMigrationHandler(string containerType)
            : this(containerType, JobRunMode.Foreground | JobRunMode.ForegroundJob | JobRunMode.RSM)
        {
        }

        /// <summary>
        /// Initializes a new instance of AddExpertPropertiesToContainerMigrationHandler.
        /// </summary>
        public AddExpertPropertiesToContainerMigrationHandler(string containerType, JobRunMode supportedRunModes)
        {
            this.containerType = containerType;
            this.supportedRunModes = supportedRunModes;
        }

        /// <summary>
        /// Migrates all the container objects with type containerType.
        /// </summary>
        public void Migrate(PersistenceContext context, PersistenceScope scope, Core.Addins.PersistableAddinBase persistableAddin, ContainerKey containerKey)
        {
            // Only the command context and container key are used; scope and add-in are ignored.
            Migrate(context.CommandContext, containerKey);
        }

        /// <summary>
        /// Gets the Container objects of type "containerType" and calls MigrateContainerCollection
        /// on them.
        /// </summary>
        protected void Migrate(IFullContext context, ContainerKey containerKey)
        {
            // Containers are selected by type only, and every one found is migrated.
            var cReferenceCollection = context.Project.GetContainersByType(containerType);

            // Converting containerReferences to ContainerObjects
            // So that we don't have to deal with it in Utilities.FunctionalOperations.

            var containerObjectCollection 
                = FunctionalOperations.MapWithTypeChange<Core.DataModel.ProjectSystem.DataContainerReference, DataObjectContainer>
                (cReference => ((DataObjectContainer)context.Project.GetContainerObject(cReference, containerKey)), cReferenceCollection);

            // for each dataModelObject in containerCollection, try to create the dataobject
            MigrateContainerCollection(context, containerObjectCollection);
        }

        /// <summary>
        /// Adds the expert properties object to the containers with no expertproperties data
        /// object.
        /// </summary>
        protected void MigrateContainerCollection(IFullContext context, IEnumerable<DataObjectContainer> containerCollection)
        {
            // Containers that already hold any ExpertProperties are skipped, so running this again
            // adds nothing.
            var cObjectsWithNoExpertProperties = FunctionalOperations.Filter(cObject => cObject.GetDataObjectsByType<ExpertProperties>().Count == 0, containerCollection);

            FunctionalOperations.Iterate(cObject => CreateExpertPropeties(context, cObject),
                                            cObjectsWithNoExpertProperties);
        }

        /// <summary>
        /// Creates the ExpertProperties data object with a new Guid. We put a new Id here
        /// because of any caching issue.
        /// </summary>
        private void CreateExpertPropeties(IFullContext context, DataObjectContainer dataObjectContainer)
        {
            // The object is created under the container write lock, which is released by the using
            // block.
            using (context.ContainerWriteLock(dataObjectContainer.ContainerReference))
            {
                ExpertProperties.NewExpertProperties(dataObjectContainer, supportedRunModes);
            }
        }
    }
}
