/*
 * Creates, copies and hides the settings entity named by EntityName, whose data is the three
 * properties UseLimitOnNumberOfCores, SerialOnly and LimitOnNumberOfCores. One shared list of
 * those property names drives both copying and visibility. A copy is a fresh entity in the
 * destination container with each listed property read from the source and set on it. Visibility
 * goes through an applicability filter and through marking the listed members as system exposure.
 * Only the locking duplicate overload takes container locks; the other overloads take none
 * themselves.
 */
using System;
using Melmedex.Addins.Infrastructure.Applicability;
using Melmedex.Addins.Infrastructure.Solving.Queries;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.ProjectSchematic.Data;
using Melmedex.Utilities;

namespace Melmedex.Addins.Infrastructure.Solving.Utilities
{
    public static class ComponentSettingsForRsmDpUpdateHelpers
    {
        /// <summary>
        /// Entity type name used for creating the entity, finding it by query in a container, and
        /// building the applicability filter.
        /// </summary>
        public const string EntityName = "ComponentSettingsForRsmDpUpdate";

        /// <summary>
        /// Adding a name here makes that property both copied by DuplicateInDestinationContainer
        /// and hidden by the applicability code, so the two stay in step.
        /// </summary>
        private static readonly System.Collections.Generic.IEnumerable<string> AllPossiblyVisiblePropertyNames =
          ListOperations.Create("UseLimitOnNumberOfCores",
                                "SerialOnly",
                                "LimitOnNumberOfCores"
              );

        public static ComponentSettingsForRsmDpUpdateEntity CreateNewInstance(DataObjectContainer container)
        {
            return new ComponentSettingsForRsmDpUpdateEntity(EntityName, container);
        }

        /// <summary>
        /// Takes the read lock on the source container before the write lock on the destination;
        /// the using blocks release them in reverse order, also when the copy throws.
        /// </summary>
        public static ComponentSettingsForRsmDpUpdateEntity DuplicateInDestinationContainerWithContainerLocking(
          ComponentSettingsForRsmDpUpdateEntity sourceObject,
          DataObjectContainer destinationContainer)
        {
            using (CurrentContext.AsQueryContext.ContainerReadLock(sourceObject.Container.ContainerReference))
            {
                using (CurrentContext.AsWriteContext.ContainerWriteLock(destinationContainer.ContainerReference))
                {
                    return DuplicateInDestinationContainer(sourceObject, destinationContainer);
                }
            }
        }

        /// <summary>
        /// Null arguments throw before any entity is created; only the listed properties are
        /// copied, so other data on the source entity is not carried over.
        /// </summary>
        public static ComponentSettingsForRsmDpUpdateEntity DuplicateInDestinationContainer(
          ComponentSettingsForRsmDpUpdateEntity sourceObject,
          DataObjectContainer destinationContainer)
        {
            if (sourceObject == null)
            {
                throw new ArgumentNullException("sourceObject");
            }

            if (destinationContainer == null)
            {
                throw new ArgumentNullException("destinationContainer");
            }

            ComponentSettingsForRsmDpUpdateEntity copy = CreateNewInstance(destinationContainer);

            foreach (string propertyName in AllPossiblyVisiblePropertyNames)
            {
                copy.SetProperty(propertyName, sourceObject.GetProperty(propertyName));
            }

            return copy;
        }

        /// <summary>
        /// Looks up the entity by EntityName in the source container, then delegates; if the query
        /// returns null, the other overload throws ArgumentNullException for sourceObject.
        /// </summary>
        public static ComponentSettingsForRsmDpUpdateEntity DuplicateInDestinationContainer(
          DataObjectContainer sourceContainer,
          DataObjectContainer destinationContainer)
        {
            if (sourceContainer == null)
            {
                throw new ArgumentNullException("sourceContainer");
            }

            return DuplicateInDestinationContainer(
              BaseGetComponentSettingsForRsmDpUpdateQuery.GetComponentSettingsForRsmDpUpdateDataObject(
                CurrentContext.AsQueryContext,
                sourceContainer,
                EntityName),
              destinationContainer);
        }

        public static ApplicabilityFilter CreateHideComponentSettingsForRsmDpUpdateWhenNotDesignPointUpdateViaRsm()
        {
            return ApplicabilityFilterFactory.CreateHideMembersWhenConditionsNotMetToShowComponentParallelOverrideSettings(
              EntityName,
              AllPossiblyVisiblePropertyNames,
              true);
        }

        /// <summary>
        /// Entity state is initialized in the sandbox only if absent, so repeated calls keep
        /// existing state.
        /// </summary>
        public static void UpdateApplicabilityFrameworkStyle(
          IApplicabilityEvaluatorSandbox sandbox,
          IQueryContext context,
          DataEntitySpec entitySpec,
          DataReference entity)
        {
            if (!sandbox.HasEntityState(entity))
            {
                sandbox.InitializeEntityState(entity, context);
            }

            if (ApplicabilityFunctions.NotAppropriateTimeToShowComponentParallelDesignPointOverrideSettings(null))
            {
                // Members missing from the spec are skipped, so a spec lacking some of these
                // properties is left unchanged for them.
                foreach (string propertyName in AllPossiblyVisiblePropertyNames)
                {
                    if (entitySpec.HasMember(propertyName))
                    {
                        ApplicabilityFunctions.MakeMemberExposureSystem(entitySpec.GetMember(propertyName));
                    }
                }
            }
        }
    }
}
