namespace Melmedex.Addins.Infrastructure.Migration
{
    using System;
    using System.Collections.Generic;

    using Melmedex.Core.DataSpecs;
    using Melmedex.Core.Persistence;
    using Melmedex.Core.Persistence.Migration;
    using Melmedex.Utilities;

    public class RemoveEntityPropertyMigrationHandler : AddinMigrationHandlerBase
    {
        private readonly string entityType;
        private readonly string propertyName;

        /// <summary>
        /// Initializes a new instance of the <see cref="RemoveEntityPropertyMigrationHandler"/> class.
        /// </summary>
        /// <param name="fullyQualifiedHandlerName">
        /// The fully qualified name of the migration handler, which should be constructed using
        ///     <see cref="Melmedex.Utilities.Owned.By"/>.
        /// </param>
        /// <param name="scope">
        /// The free or recorded scope of the persisted information processed by this handler.
        /// Only option <see cref="Core.Persistence.PersistenceScope.ProjectFile"/> is applicable.
        /// </param>
        /// <param name="targetContainers">
        /// The collection of container names that determines which persisted entities are processed.
        /// </param>
        /// <param name="targetFrameworkVersion">
        /// The version of framework that is required to apply this migration to. 
        /// If null, migration will always be executed.
        /// </param>
        /// <param name="targetPersistableModelVersion">
        /// The maximal persistable model version that will be migrated with this handler.
        /// The version has to have the major and minor id set to 1 (as the major and minor id are defining
        /// when mmigration will even be checked).
        /// The patch id defines the maximal version of the addin in which this migration will be executed.
        /// If the version is null, migration will always be executed.
        /// If a migration handler cannot limit the maximal target version, the version should always be
        /// set to null. Otherwise, a migration that is implemented for say the SolutionPlanner can run
        /// during a migration from AEDT 17.0 to a 18.1 (as 18.1 has same addin version but different framework version).
        /// </param>
        /// <param name="entityType">
        /// The type of the entity to which the property belongs.
        /// </param>
        /// <param name="propertyName">
        /// The name of the dynamic DataSpec property that will be removed.
        /// </param>
        public RemoveEntityPropertyMigrationHandler(
            string fullyQualifiedHandlerName,
            PersistenceScope scope,
            string targetContainers,
            string entityType,
            string propertyName,
            Version targetFrameworkVersion,
            Version targetPersistableModelVersion)
            : base(fullyQualifiedHandlerName, scope, targetContainers, targetFrameworkVersion, targetPersistableModelVersion)
        {
            this.entityType = entityType;
            this.propertyName = propertyName;
        }

        /// <summary>
        /// Despite the "type-spec" wording in the exception message, this reads and writes the
        /// "member-data" entry, which holds the stored values.
        /// </summary>
        public override void VisitObject(IStorageObjectWriter writerObject, XmlStorageVisitorContext context, string currentContainerType, string currentContainerName)
        {
            // Any object whose sub-name contains the entity type is affected. A missing
            // member-data entry throws and aborts the migration, and is not skipped.
            if (writerObject.SubName.Contains(this.entityType))
            {
                var typeSpecResult = writerObject.TryReadString("member-data");
                if (!typeSpecResult.Success)
                {
                    throw new InvalidOperationException("Could not read the type-spec information");
                }
                var dataDictionary = ScriptSyntaxHelper.ConvertStringToDictionary(typeSpecResult.ResultObject);
                // Removing a key that is not present is a no-op on IDictionary, so running this
                // twice does no harm.
                dataDictionary.Remove(this.propertyName);
                writerObject.WriteString("member-data", FixedConvertDictionaryToString(dataDictionary));
            }

        }
    }
}
