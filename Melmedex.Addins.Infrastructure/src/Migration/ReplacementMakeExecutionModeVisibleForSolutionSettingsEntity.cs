namespace Melmedex.Addins.Infrastructure.Migration
{
    using System;

    using Melmedex.Core.Addins;
    using Melmedex.Core.DataSpecs;
    using Melmedex.Core.Persistence;
    using Melmedex.Core.Persistence.Migration;
    using Melmedex.Utilities;

    /// <summary>
    /// This only raises ExecutionMode and NumberOfProcesses to AnyUser exposure in an existing
    /// SolutionSettings type spec. It does not add those properties.
    /// </summary>
    public class ReplacementMakeExecutionModeVisibleForSolutionSettingsEntity : AddinMigrationHandlerBase
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ReplacementMakeExecutionModeVisibleForSolutionSettingsEntity"/> class.
        /// </summary>
        /// <param name="fullyQualifiedHandlerName">
        /// The fully qualified name of the migration handler, which should be constructed using
        ///     <see cref="Melmedex.Utilities.Owned{TAddin}.By"/>.
        /// </param>
        /// <param name="scope">
        /// The free or recorded scope of the persisted information processed by this handler.
        /// Only option <see cref="Core.Persistence.PersistenceScope.ProjectFile"/> is applicable.
        /// </param>
        /// <param name="targetContainerType">
        /// The tarbet container which owns the SolutionSettings entity.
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
        public ReplacementMakeExecutionModeVisibleForSolutionSettingsEntity(
            string fullyQualifiedHandlerName,
            PersistenceScope scope,
            string targetContainerType,
            Version targetFrameworkVersion,
            Version targetPersistableModelVersion)
            : base(fullyQualifiedHandlerName, scope, targetContainerType, targetFrameworkVersion, targetPersistableModelVersion)
        {
        }

        /// <summary>
        /// Creates a new instance the migration hander for the defined persitable addin.
        /// </summary>
        /// <typeparam name="TAddinType">The type of the addin.</typeparam>
        /// <param name="targetContainerType">
        /// The tarbet container which owns the SolutionSettings entity.
        /// </param>
        /// <param name="targetFrameworkVersion">Framework version.</param>
        /// <param name="targetPersistableModelVersion">Migration target version.</param>
        /// <returns>The newly created migration handler.</returns>
        public static MigrationHandlerBase NewInstance<TAddinType>(
            string targetContainerType,
            Version targetFrameworkVersion,
            Version targetPersistableModelVersion)
            where TAddinType : PersistableAddinBase
        {
            return new ReplacementMakeExecutionModeVisibleForSolutionSettingsEntity(
                Owned.By<TAddinType>("ReplacementMakeExecutionModeVisibleForSolutionSettings"),
                PersistenceScope.ProjectFile,
                targetContainerType,
                targetFrameworkVersion,
                targetPersistableModelVersion);
        }

        public override void VisitObject(IStorageObjectWriter writerObject, XmlStorageVisitorContext context, string currentContainerType, string currentContainerName)
        {
            // This matches any sub-name containing SolutionSettings, including the hidden polling
            // variant.
            if (writerObject.SubName.Contains("SolutionSettings"))
            {
                // A missing class-type aborts the migration even though its value is not used
                // here.
                var classTypeResult = writerObject.TryReadString("class-type");
                if (!classTypeResult.Success)
                {
                    throw new InvalidOperationException("Could not read the class-type information");
                }
                var typeSpecResult = writerObject.TryReadString("type-spec");
                if (!typeSpecResult.Success)
                {
                    throw new InvalidOperationException("Could not read the type-spec information");
                }
                System.Collections.IDictionary typeSpecDict = ScriptSyntaxHelper.ConvertStringToDictionary(typeSpecResult.ResultObject);
                // What happens when a property is missing from the type spec is decided by
                // ChangePropertySpecValue.
                typeSpecDict = AddinMigrationHandlerBase.ChangePropertySpecValue(typeSpecDict, "ExecutionMode", "Exposure", "AnyUser");
                typeSpecDict = AddinMigrationHandlerBase.ChangePropertySpecValue(typeSpecDict, "NumberOfProcesses", "Exposure", "AnyUser");
                writerObject.WriteString("type-spec", AddinMigrationHandlerBase.FixedConvertDictionaryToString(typeSpecDict));

            }
        }
    }
}
