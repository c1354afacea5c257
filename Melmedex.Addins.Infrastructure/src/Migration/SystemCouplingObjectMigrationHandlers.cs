namespace Melmedex.Addins.Infrastructure.Migration
{
    using System;
    using System.Globalization;
    using System.Linq;

    using Melmedex.Addins.Infrastructure.SystemCouplingDataTransfer;
    using Melmedex.Core.DataModel;
    using Melmedex.Core.DataModel.DataObjects;
    using Melmedex.Core.Persistence;
    using Melmedex.Core.Persistence.Migration;
    using Melmedex.Utilities;

    /// <summary>
    /// Provides some common utility methods to register migration handlers.
    /// </summary>
    public static class SystemCouplingObjectMigrationHandlers
    {
        /// <summary>
        /// Register any object removal handlers for addin objects.
        /// </summary>
        /// <param name="manager">Migration manager.</param>
        /// <param name="addinName">String denoting addin name.</param>
        /// <param name="containerType">The entity type on which the migration
        /// version has to be applied.</param>
        /// <param name="targetPersistableModelVersion">Persistable version of
        /// the parent addin at the certain revision.</param>
        public static void RegisterObjectRemovalMigrationHandlers(
            MigrationManager manager,
            string addinName,
            string containerType,
            Version targetPersistableModelVersion)
        {
            // Remove the obsolete multiphysics coupling entity types
            foreach (var removedTypeName in new string[]
                {
                    "MultiphysicsCouplingVariableType",
                    "MultiphysicsCouplingRegionType",
                    "MultiphysicsCouplingTransientCoSimulationParticipantType",
                    "MultiphysicsCouplingSteadyCoSimulationParticipantType"
                })
            {
                // One deletion handler per obsolete type, with a name of the form
                // "{addin}Remove{type}". The handlers share the container type and both target
                // versions.
                MigrationHandlerForEntityDeletion removalHandler = new MigrationHandlerForEntityDeletion(
                                String.Format(CultureInfo.InvariantCulture, "{0}Remove{1}", addinName, removedTypeName),
                                null,
                                PersistenceScope.EntityOwned,
                                ListOperations.Create(containerType),
                                removedTypeName)
                            {
                                TargetFrameworkVersion = new Version(14, 0, 1, 0),
                                TargetPersistableModelVersion = targetPersistableModelVersion
                            };

                // Each handler is registered inside the loop, so all four obsolete types get their
                // own handler.
                manager.RegisterMigrationHandler(removalHandler);
            }
        }

        /// <summary>
        /// Register migration handlers to rename TopologicalDimensionality property name to Topology,
        /// and to remove NumberOfComponent property.
        /// </summary>
        /// <param name="manager">Migration manager.</param>
        /// <param name="addinName">String denoting addin name.</param>
        /// <param name="containerType">The entity type on which the migration
        /// version has to be applied.</param>
        /// <param name="targetPersistableModelVersion">Persistable version of
        /// the parent addin at the certain revision.</param>
        public static void RegisterTopologyTypeAndNumberOfComponentsMigrationHandlers(
                                                                    MigrationManager manager,
                                                                    string addinName,
                                                                    string containerType,
                                                                    Version targetPersistableModelVersion)
        {
            // Find SystemCouplingRegionType
            EntityPropertyMigrationHandler renameTopologicalHandler = new EntityPropertyMigrationHandler(
                            String.Format(CultureInfo.InvariantCulture, "{0}RenameTopologicalDimensionalityTypeToTopologyType", addinName),
                            null,
                            PersistenceScope.EntityOwned,
                            ListOperations.Create(containerType),
                            "SystemCouplingRegionType")
                        {
                            TargetFrameworkVersion = new Version(14, 0, 1, 0),
                            TargetPersistableModelVersion = targetPersistableModelVersion
                        };

            // Rename TopologicalDimensionality to Topology
            renameTopologicalHandler.AddPropertyToRename("TopologicalDimensionality", "Topology");
            // The handler looks for entities of type "SystemCouplingRegionType" and maps the
            // stored property "TopologicalDimensionality" onto "Topology". The old and new
            // property names must match the stored and current names exactly.
            manager.RegisterMigrationHandler(renameTopologicalHandler);

            // Find Variable Type
            EntityPropertyMigrationHandler removeNumberOfComponentsPropertyHandler = new EntityPropertyMigrationHandler(
                            String.Format(CultureInfo.InvariantCulture, "{0}RemoveNumberOfComponentsProperty", addinName),
                            null,
                            PersistenceScope.EntityOwned,
                            ListOperations.Create(containerType),
                            "SystemCouplingVariableType")
                        {
                            TargetFrameworkVersion = new Version(14, 0, 1, 0),
                            TargetPersistableModelVersion = targetPersistableModelVersion
                        };
            
            // Delete NumberOfComponents
            removeNumberOfComponentsPropertyHandler.AddPropertyToDelete("NumberOfComponents");
            // Only the "NumberOfComponents" property is dropped from "SystemCouplingVariableType"
            // entities. Other properties of that type are left as they are.
            manager.RegisterMigrationHandler(removeNumberOfComponentsPropertyHandler);
        }

        /// <summary>
        /// Migration handlers for entity types.
        /// </summary>
        /// <param name="manager">Migration manager.</param>
        /// <param name="addinName">String denoting addin name.</param>
        /// <param name="containerType">The entity type on which the migration version has to be applied.</param>
        /// <param name="targetPersistableModelVersion">Persistable version of the parent addin at the certain revision.</param>
        public static void RegisterEntityTypeMigrationsHandlers(MigrationManager manager, string addinName, string containerType, Version targetPersistableModelVersion)
        {
            // register type name changes
            var targetFrameworkVersion = new Version(14, 0, 160, 0);
            // Reads every public static field declared on
            // DeprecatedCouplingDataTransferDataEntities itself, not inherited ones, and casts
            // each value to string. Any such field that is not a string would make the cast throw
            // while handlers are being registered.
            foreach (var oldClassName in
                typeof(DeprecatedCouplingDataTransferDataEntities)
                .GetFields(System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Static).Select(fieldInfo => (string)fieldInfo.GetValue(null)))
            {
                // Only names ending in the exact, case-sensitive suffix "Type" are renamed. Other
                // deprecated names get no rename handler here.
                if (oldClassName.Substring(oldClassName.Length - 4, 4) == "Type")
                {
                    // Drops the four-character suffix. For example, "SystemCouplingRegionType" (24
                    // characters) becomes "SystemCouplingRegion" (the first 20 characters).
                    string newClassName = oldClassName.Substring(0, oldClassName.Length - 4);
                    // The handler name joins the addin name with the old and new class names, so
                    // each deprecated type yields a distinct handler name.
                    var migrationObject = new MigrationHandlerForEntityTypeRename(
                        String.Format(CultureInfo.InvariantCulture, "{0}Rename{1}To{2}", addinName, oldClassName, newClassName),
                        null,
                        PersistenceScope.EntityOwned,
                        ListOperations.Create(containerType),
                        oldClassName, newClassName) { TargetFrameworkVersion = targetFrameworkVersion, TargetPersistableModelVersion = targetPersistableModelVersion };
                    manager.RegisterMigrationHandler(migrationObject);
                }
            }
        }
    }
}
