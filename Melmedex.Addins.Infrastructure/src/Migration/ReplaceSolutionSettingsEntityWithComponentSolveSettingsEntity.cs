namespace Melmedex.Addins.Infrastructure.Migration
{
    using System;

    using Melmedex.Core.Addins;
    using Melmedex.Core.Persistence;
    using Melmedex.Core.Persistence.Migration;
    using Melmedex.JobManager.Data;
    using Melmedex.Utilities;

    /// <summary>
    /// This turns stored SolutionSettings objects into component solve settings objects and gives
    /// them new object names.
    /// </summary>
    public class ReplaceSolutionSettingsEntityWithComponentSolveSettingsEntity : AddinMigrationHandlerBase
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ReplaceSolutionSettingsEntityWithComponentSolveSettingsEntity"/> class.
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
        public ReplaceSolutionSettingsEntityWithComponentSolveSettingsEntity(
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
            return new ReplaceSolutionSettingsEntityWithComponentSolveSettingsEntity(
                Owned.By<TAddinType>("ReplaceSolutionSettingsEntityWithComponentSolveSettingsEntity"),
                PersistenceScope.ProjectFile,
                targetContainerType,
                targetFrameworkVersion,
                targetPersistableModelVersion);
        }

        public override void VisitObject(IStorageObjectWriter writerObject, XmlStorageVisitorContext context, string currentContainerType, string currentContainerName)
        {
            // The more specific name has to be tested first. HiddenPollingSolutionSettings also
            // contains SolutionSettings and would otherwise be migrated as
            // ComponentSolveSettingsForAddin.
            if (writerObject.SubName.Contains("HiddenPollingSolutionSettings"))
            {
                SolveSettingsEntityMigrationHelper.Migrate(writerObject, "HiddenPollingComponentSolveSettings");
                // The object-name is rewritten after the helper has run, so the stored name
                // matches the new entity.
                writerObject.WriteString("object-name", "HiddenPollingComponentSolveSettings");
                return;
            }
            if (writerObject.SubName.Contains("SolutionSettings"))
            {
                SolveSettingsEntityMigrationHelper.Migrate(writerObject, "ComponentSolveSettingsForAddin");
                writerObject.WriteString("object-name", "ComponentSolveSettingsForAddin");
            }
        }
    }
}
