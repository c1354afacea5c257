/*
 * Registers one project-scope migration handler per entity type; each handler renames old
 * persisted property names to new ones. The public Migrate builds an old-to-new name map for each
 * of Material, MaterialProperty, MaterialPropertyData and MaterialVariable and passes it to the
 * private overload. That overload configures the handler's id, name, target versions and rename
 * pairs, then hands it to the context's migration manager.
 */
using System.Collections.Generic;
using Melmedex.Core.Addins;
using Melmedex.Core.Persistence;
using Melmedex.Core.Persistence.Migration;
using Melmedex.EngineeringData.Commands.ProjectMigrationHandlers;
using System;
using Melmedex.Utilities;
using Melmedex.EngineeringData.Utilities;

namespace Melmedex.EngineeringData.Commands.ProjectMigrationHandlers
{
    /// <summary>
    /// A helper class that provides a method for creating and registering a project migration handler for entitiy properties.
    /// </summary>
    internal static class EntityPropertyMigrationUtil_12_1_0_0
    {
        #region Public methods

        /// <summary>
        /// Creates and registers a project migration handler for entitiy properties.
        /// </summary>
        /// <param name="context">The add-in load context.</param>
        public static void Migrate(AddinLoadContext context)
        {
            // Migrate Material
            Dictionary<string, string> matPropChanges = new Dictionary<string, string>();
            // Keys are the old property names and values are the new ones; Add throws on a
            // repeated key, so each old name appears once per entity.
            matPropChanges.Add("MaterialProperties", "MaterialPropertyColl"); 
            Migrate(context, "Material", matPropChanges);

            // Migrate MaterialProperty
            Dictionary<string, string> matPropPropChanges = new Dictionary<string, string>();
            matPropPropChanges.Add("PropertyDatas", "PropertyDataColl");
            matPropPropChanges.Add("DefinitionMethod", "Definition");
            Migrate(context, "MaterialProperty", matPropPropChanges);

            // Migrate MaterialPropertyData
            Dictionary<string, string> matPropPropDataChanges = new Dictionary<string, string>();
            // DefinitionMethod is listed again here because each handler covers only one entity
            // type.
            matPropPropDataChanges.Add("DefinitionMethod", "Definition");
            matPropPropDataChanges.Add("Variables", "VariableColl");
            matPropPropDataChanges.Add("Independents", "IndependentColl");
            matPropPropDataChanges.Add("Dependents", "DependentColl");
            Migrate(context, "MaterialPropertyData", matPropPropDataChanges);

            // Migrate MaterialVariable
            Dictionary<string, string> matPropVarChanges = new Dictionary<string, string>();
            matPropVarChanges.Add("Dependent", "IsDependent");
            Migrate(context, "MaterialVariable", matPropVarChanges);
        }

        #endregion

        #region Private methods

        private static void Migrate(AddinLoadContext context, string entityType, Dictionary<string, string> propNames)
        {
            // The entity type is part of the id, so each of the four handlers gets a distinct one,
            // for example "Melmedex.EngineeringData.Commands.Addin:MaterialEntityProperties".
            string migrationHandlerId = "Melmedex.EngineeringData.Commands.Addin:"+entityType+"EntityProperties";
            string migrationHandlerName = "Change entity properties to 12.1.0.7";
            
            var handler = new EntityPropertyMigrationHandler(migrationHandlerId, migrationHandlerName, PersistenceScope.Project, ListOperations.Create<string>(new string[] { "Melmedex.EngineeringData.Commands.Addin:Engineering Data", 
            "ignore:Engineering Data Favorite Library" }), entityType);
            handler.TargetPersistableModelVersion = VersionUtils.StringToVersion("12.1.0.7");
            handler.TargetFrameworkVersion = new System.Version("12.1.90.0");
            foreach (string s in propNames.Keys)
            {
                string newName;
                // The key comes from Keys, so TryGetValue always finds it and newName holds the
                // mapped value.
                propNames.TryGetValue(s, out newName);
                handler.AddPropertyToRename(s, newName);
            }
            context.MigrationManager.RegisterMigrationHandler(handler);
        }

        #endregion
    }
}
