using System;
using System.Collections.Generic;

using Melmedex.Utilities;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel.DataObjects;

using Melmedex.Addins.Infrastructure.Applicability;
using Melmedex.Addins.Infrastructure.Solving.Data;
using Melmedex.Addins.Infrastructure.Solving.Queries;

namespace Melmedex.Addins.Infrastructure.Solving.Utilities
{
    /// <summary>
    /// Provides helpers methods via extension for <see cref="ExtendedComponentSettingsForRsmDpUpdateEntity"/> class.
    /// </summary>
    public static class ExtendedComponentSettingsForRsmDpUpdateHelpers
    {
        /// <summary>
        /// Entity name
        /// </summary>
        public const string EntityName = "ExtendedComponentSettingsForRsmDpUpdate";

        /// <summary>
        /// Creates a new instance of the data object and inserts in the datacontainer.
        /// </summary>
        /// <param name="container">Data container where to insert the data object.</param>
        /// <returns></returns>
        public static ExtendedComponentSettingsForRsmDpUpdateEntity CreateNewInstance(DataObjectContainer container)
        {
            return new ExtendedComponentSettingsForRsmDpUpdateEntity(EntityName, container);
        }

        /// <summary>
        /// Duplicates the ExtendedComponentSettingsForRsmDpUpdateEntity inside another container
        /// </summary>
        /// <param name="sourceObject">The source object.</param>
        /// <param name="destinationContainer">The destination container.</param>
        /// <returns></returns>
        public static ExtendedComponentSettingsForRsmDpUpdateEntity DuplicateInDestinationContainerWithContainerLocking(
            ExtendedComponentSettingsForRsmDpUpdateEntity sourceObject, DataObjectContainer destinationContainer)
        {
            // Acquire both container read and write access using read lock first, then write lock for destination container
            //since write locking while holding a read lock is not possible(this triggers an assert while using the paranoid build)
            using (CurrentContext.AsQueryContext.ContainerReadLock(sourceObject.Container.ContainerReference))
            using (CurrentContext.AsWriteContext.ContainerWriteLock(destinationContainer.ContainerReference))
            {
                // The using blocks release the write lock first and then the read lock, in the
                // reverse of the order they were taken, even when duplication throws.
                return DuplicateInDestinationContainer(sourceObject, destinationContainer);
            }
        }

        /// <summary>
        /// Duplicates the ExtendedComponentSettingsForRsmDpUpdateEntity inside another container
        /// </summary>
        /// <param name="sourceObject">The source object.</param>
        /// <param name="destinationContainer">The destination container.</param>
        /// <returns></returns>
        public static ExtendedComponentSettingsForRsmDpUpdateEntity DuplicateInDestinationContainer(
            ExtendedComponentSettingsForRsmDpUpdateEntity sourceObject, DataObjectContainer destinationContainer)
        {
            if (sourceObject == null)
            {
                throw new ArgumentNullException("sourceObject");
            }
            if (destinationContainer == null)
            {
                throw new ArgumentNullException("destinationContainer");
            }

            // The new object is created in the destination container before any property is read,
            // so the caller must already hold write access to that container; the locking overload
            // arranges this.
            var dataObject = CreateNewInstance(destinationContainer);
            // Only the four names in AllPossiblyVisiblePropertyNames are copied; any other member
            // of the source stays at the defaults of the new instance, so a setting added to the
            // entity must also be added to that list to survive duplication.
            foreach (string propertyname in AllPossiblyVisiblePropertyNames)
            {
                dataObject.SetProperty(propertyname, sourceObject.GetProperty(propertyname));
            }
            return dataObject;
        }

        /// <summary>
        /// Duplicates the <see cref="ExtendedComponentSettingsForRsmDpUpdateEntity"/> inside another container using source container <see cref="DataObjectContainer"/>.
        /// </summary>
        /// <param name="sourceContainer">Data container of the source object <see cref="ExtendedComponentSettingsForRsmDpUpdateEntity"/>.</param>
        /// <param name="destinationContainer">The destination container.</param>
        /// <returns></returns>
        public static ExtendedComponentSettingsForRsmDpUpdateEntity DuplicateInDestinationContainer(
            DataObjectContainer sourceContainer, DataObjectContainer destinationContainer)
        {
            if (sourceContainer == null)
            {
                throw new ArgumentNullException("sourceContainer");
            }
            // If the query finds no object, or one that is not an
            // ExtendedComponentSettingsForRsmDpUpdateEntity, the "as" cast yields null and the
            // next call throws ArgumentNullException for "sourceObject".
            var sourceDataObject =
                BaseGetComponentSettingsForRsmDpUpdateQuery.GetComponentSettingsForRsmDpUpdateDataObject(
                    CurrentContext.AsQueryContext, sourceContainer, EntityName) as ExtendedComponentSettingsForRsmDpUpdateEntity;

            // This overload takes no container lock of its own, so the caller supplies read access
            // to the source and write access to the destination.
            return DuplicateInDestinationContainer(sourceDataObject, destinationContainer);
        }

        /// <summary>
        /// Creates the applicability factory for hiding components parallel solution controls. 
        /// </summary>
        /// <returns>Applicability factory.</returns>
        public static ApplicabilityFilter CreateHideExtendedComponentSettingsForRsmDpUpdateWhenNotDesignPointUpdateViaRsm()
        {
            // The same property list drives both copying and hiding, so the members hidden here
            // are exactly the ones duplicated above.
            return ApplicabilityFilterFactory.CreateHideMembersWhenConditionsNotMetToShowComponentParallelOverrideSettings(
                EntityName, AllPossiblyVisiblePropertyNames, allowSkippingOfNonexistentMembers:true);
        }

        /// <summary>
        /// The names of the properties that may be visible
        /// </summary>
        private static readonly IEnumerable<string> AllPossiblyVisiblePropertyNames = 
            ListOperations.Create("UseLimitOnNumberOfCores", "SerialOnly", "LimitOnNumberOfCores", "SharedMemoryParallel");

        #region Framework Spec Customization

        /// <summary>
        /// Updates the applicability framework style based on the message.
        /// </summary>
        /// <param name="sandbox">The sandbox.</param>
        /// <param name="context">The context.</param>
        /// <param name="entitySpec">The entity spec.</param>
        /// <param name="entity">The entity.</param>
        public static void UpdateApplicabilityFrameworkStyle(Melmedex.Core.DataModel.IApplicabilityEvaluatorSandbox sandbox,
            IQueryContext context, Melmedex.Core.DataModel.DataEntitySpec entitySpec, Melmedex.Core.DataModel.DataReference entity)
        {
            // Entity state is initialised only once per sandbox, so later evaluations of the same
            // entity reuse it.
            if (!sandbox.HasEntityState(entity))
            {
                sandbox.InitializeEntityState(entity, context);
            }
            if (ApplicabilityFunctions.NotAppropriateTimeToShowComponentParallelDesignPointOverrideSettings(null))
            {
                foreach (string propertyMemberName in AllPossiblyVisiblePropertyNames)
                {
                    // The HasMember check lets the same list be used with specs that define only
                    // some of the four members; absent ones are skipped without error.
                    if (entitySpec.HasMember(propertyMemberName))
                    {
                        ApplicabilityFunctions.MakeMemberExposureSystem(entitySpec.GetMember(propertyMemberName));
                    }
                }
            }
        }
        #endregion
    }
}
