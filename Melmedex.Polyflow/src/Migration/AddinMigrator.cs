namespace Melmedex.Polyflow.Migration
{
    using Melmedex.Addins.Infrastructure;
    using Melmedex.Addins.Infrastructure.Migration;
    using Melmedex.Core.Addins;
    using Melmedex.Core.Persistence;
    using Melmedex.JobManager.Data;
    using Melmedex.Polyflow.Data;
    using Melmedex.Utilities;
    using System;
    using Melmedex.Core.Persistence.Migration;

    /// <summary>
    /// AddinMigrator class.
    /// </summary>
    public class AddinMigrator : AddinMigratorBase
    {
        /// <summary>
        /// Registers all the migration handlers necessary for upgrading to the latest versions of Polyflow's entities.
        /// </summary>
        /// <param name="context">AddinLoadContext object.</param>
        public override void RegisterMigrationHandlers(AddinLoadContext context)
        {
            context.MigrationManager.RegisterMigrationHandler(new MigrationHandlerForEntityTypeRename("Melmedex.Polyflow.Addin:PolydataPreference_Migration_12.1.1.0", PersistenceScope.Solution, ListOperations.Create("Melmedex.Polyflow.Addin:PolyflowSetup"), "PolydataRc", "PolydataPreference") { TargetFrameworkVersion = new Version(12, 1, 109, 0), TargetPersistableModelVersion = new Version(12, 1, 1, 0) });
            context.MigrationManager.RegisterMigrationHandler(new MigrationHandlerForEntityTypeRename("Melmedex.Polyflow.Addin:PolyflowPreference_Migration_12.1.2.0", PersistenceScope.Solution, ListOperations.Create("Melmedex.Polyflow.Addin:PolyflowSolution"), "PolyflowRc", "PolyflowPreference") { TargetFrameworkVersion = new Version(12, 1, 109, 0), TargetPersistableModelVersion = new Version(12, 1, 2, 0) });

            // This handler rewrites raw PolyflowSolution XML while the project is read. Later, in
            // its post-migration step, it creates HiddenPollingComponentSolveSettings entities
            // through the factory, so it carries state between the two phases.
            PolyflowComponentSolveSettingsMigrationHandler solveSettingsHandler = new PolyflowComponentSolveSettingsMigrationHandler("Melmedex.Polyflow.Addin:ComponentSolveSettingsEntityHandler.13.0.0.0",
                                                                                                                                     "HiddenPollingComponentSolveSettings",
                                                                                                                                     "Melmedex.Polyflow.Addin:PolyflowSolution",
                                                                                                                                     new PolyFlowComponentSolveSettingsEntityFactory())
                                                                                                                                     {
                                                                                                                                          TargetFrameworkVersion = new Version(13, 0, 48, 0),
                                                                                                                                          TargetPersistableModelVersion = new Version(13, 0, 0, 0),
                                                                                                                                     };
            context.MigrationManager.RegisterMigrationHandler(solveSettingsHandler);
            // Kept in MigrationHandlers as well as registered, like every other handler here that
            // implements IPostMigrationStep.
            this.MigrationHandlers.Add(solveSettingsHandler);

            // supportParallel is false, so exposing the execution mode does
            // not by itself mark the solve operation as needing an update.
            context.MigrationManager.RegisterMigrationHandler(ReplacementExposeExecutionModeForSolutionSettingsEntity.NewInstance<Addin>("Melmedex.Polyflow.Addin:PolyflowSolution", new Version(14, 0, 1, 0), new Version(14, 0, 0, 0), supportParallel: false));
            PolyflowExternalDataMigrationHandler externalDataMigrationHandler = new PolyflowExternalDataMigrationHandler("Melmedex.Polyflow.Addin:PolyflowExternalDataMigrationHandler.14.0.0.0", PersistenceScope.Solution, "Melmedex.Polyflow.Addin:PolyflowSolution", new Version(14, 0, 86, 0), new Version(14, 0, 0, 0));
            context.MigrationManager.RegisterMigrationHandler(externalDataMigrationHandler);
            this.MigrationHandlers.Add(externalDataMigrationHandler);
            PolyflowInputsMigrationHandler polyflowDatFixHandler = new PolyflowInputsMigrationHandler("Melmedex.Polyflow.Addin:PolyflowInputsMigrationHandler.14.0.0.0", PersistenceScope.Solution, "Melmedex.Polyflow.Addin:PolyflowSolution", new Version(14, 0, 139, 0), new Version(14, 0, 1, 0));
            context.MigrationManager.RegisterMigrationHandler(polyflowDatFixHandler);
            this.MigrationHandlers.Add(polyflowDatFixHandler);

            // Built from the container type only and added to MigrationHandlers without being
            // registered with context.MigrationManager; the two handlers below follow the same
            // pattern.
            this.MigrationHandlers.Add(new AddExpertPropertiesToContainerMigrationHandler("Melmedex.Polyflow.Addin:PolyflowSolution"));

            context.MigrationManager.RegisterMigrationHandler(new SolutionSettingsNamespaceChangeMigrationHandler(Owned.By<Addin>("FixNamespaceChangeOfInfrastructureSolutionSettings"), PersistenceScope.Solution, "Melmedex.Polyflow.Addin:PolyflowSolution", new Version(15, 0, 0, 0), new Version(15, 0, 1, 0)));

            this.MigrationHandlers.Add(new AddComponentSettingsForRsmDpUpdateToContainer("Melmedex.Polyflow.Addin:PolyflowSolution"));

            this.MigrationHandlers.Add(new SolverTaskObjectsRemovalMigrationHandler("Melmedex.Polyflow.Addin:PolyflowSolution"));
            PolyflowMeshConvertMigrationHandler meshConvertMigrationHandler = new PolyflowMeshConvertMigrationHandler("Melmedex.Polyflow.Addin:PolyflowMeshConvertMigrationHandler.17.0.0.0", PersistenceScope.Solution, "Melmedex.Polyflow.Addin:PolyflowSetup", new Version(16, 0, 184, 0), new Version(16, 0, 1, 0));
            context.MigrationManager.RegisterMigrationHandler(meshConvertMigrationHandler);
            this.MigrationHandlers.Add(meshConvertMigrationHandler);
            context.MigrationManager.RegisterMigrationHandler(new AddRsmUserStringSpecToSolutionSettingsAndHiddenPollingObjects(Owned.By<Addin>("AddRsmUserStringSpecoSolutionSettingsAndHiddenPollingObjects"),
                                                                                                                               PersistenceScope.Solution,
                                                                                                                               "Melmedex.Polyflow.Addin:PolyflowSolution",
                                                                                                                               new Version(16, 0, 197, 0),
                                                                                                                               new Version(16, 0, 1, 1)));

            context.MigrationManager.RegisterMigrationHandler(ReplaceSolutionSettingsEntityWithComponentSolveSettingsEntity.NewInstance<Addin>("Melmedex.Polyflow.Addin:PolyflowSolution", new Version(17, 0, 184, 0), new Version(17, 0, 1, 0)));

            // string.Format with the invariant culture and no placeholders leaves the name
            // unchanged. The handler is given the ExpertProperties entity, its
            // EnableFileBasedCommunication property and the values "True" and "False".
            EntityPropertyBoolValueMigrationHandler changeEnableFileBasedCommunicationHandler = new EntityPropertyBoolValueMigrationHandler(
                Owned.By<Addin>(string.Format(System.Globalization.CultureInfo.InvariantCulture, "ChangeEnableFileBasedCommunicationFromTrueToFalse")),
                PersistenceScope.Solution, ListOperations.Create<string>("Melmedex.Polyflow.Addin:PolyflowSolution"),
                "ExpertProperties", // SolveSettings entity for Polyflow
                "EnableFileBasedCommunication",
                "True",
                "False");
            // Versions are assigned after construction instead of in an initializer; both are set
            // before the handler is registered.
            changeEnableFileBasedCommunicationHandler.TargetPersistableModelVersion = new Version(17, 0, 2, 0);
            changeEnableFileBasedCommunicationHandler.TargetFrameworkVersion = new Version(17, 2, 215, 0);
            context.MigrationManager.RegisterMigrationHandler(changeEnableFileBasedCommunicationHandler);
            // Registers, through the helper and the load context, removal of the solve manager and
            // queue from HiddenPollingComponentSolveSettings at 18.1.0.0. The next call does the
            // same for portal support at 19.0.0.0.
            SolveSettingsEntityMigrationHelper.RegisterMigrationHandlerToRemoveSolveManagerAndQueue(context, Owned.By<Addin>("HiddenPollingComponentSolveSettingsEntity RemoveSolveManagerAndQueue"), "HiddenPollingComponentSolveSettings", PersistenceScope.Solution, new[] { "Melmedex.Polyflow.Addin:PolyflowSolution" }, new Version(18, 1, 0, 0));
            SolveSettingsEntityMigrationHelper.RegisterMigrationHandlerToRemovePortalSupport(context, Owned.By<Addin>("HiddenPollingComponentSolveSettingsEntity RemovePortalSupport"), "HiddenPollingComponentSolveSettings", PersistenceScope.Solution, new[] { "Melmedex.Polyflow.Addin:PolyflowSolution" }, new Version(19, 0, 0, 0));

            PolyflowSetupHashkeyConvertMigrationHandler computePolyflowsetupHashCodeHandler = new PolyflowSetupHashkeyConvertMigrationHandler("Melmedex.Polyflow.Addin:PolyflowSetupHashkeyConvertMigrationHandler.21.1.0.0", PersistenceScope.Solution, "Melmedex.Polyflow.Addin:PolyflowSetup", new Version(20, 2, 46, 0), new Version(21, 1, 0, 0));
            context.MigrationManager.RegisterMigrationHandler(computePolyflowsetupHashCodeHandler);
            this.MigrationHandlers.Add(computePolyflowsetupHashCodeHandler);

            PolyflowSolutionHashkeyConvertMigrationHandler computePolyflowSolutionHashCodeHandler = new PolyflowSolutionHashkeyConvertMigrationHandler("Melmedex.Polyflow.Addin:PolyflowSolutionHashkeyConvertMigrationHandler.21.1.0.0", PersistenceScope.Solution, "Melmedex.Polyflow.Addin:PolyflowSolution", new Version(20, 2, 46, 0), new Version(21, 1, 0, 0));
            context.MigrationManager.RegisterMigrationHandler(computePolyflowSolutionHashCodeHandler);
            this.MigrationHandlers.Add(computePolyflowSolutionHashCodeHandler);

            PolyflowMeshStateMigrationHandler meshStateMigrationHandler = new PolyflowMeshStateMigrationHandler("Melmedex.Polyflow.Addin:PolyflowMeshStateMigrationHandler.21.1.0.0", PersistenceScope.Solution, "Melmedex.Polyflow.Addin:PolyflowSetup", new Version(20, 2, 191, 0), new Version(21, 1, 0, 0));
            context.MigrationManager.RegisterMigrationHandler(meshStateMigrationHandler);
            this.MigrationHandlers.Add(meshStateMigrationHandler);

            // Added last. Its post step sets MeshReadingMode to Direct, or to Convert when a
            // mesh-convert source feeds the setup, and copies the result into OldMeshReadingMode.
            PolyflowMeshReadingModeMigrationHandler meshReadingModeMigrationHandler = new PolyflowMeshReadingModeMigrationHandler("Melmedex.Polyflow.Addin:PolyflowMeshReadingModeMigrationHandler.21.1.0.0", PersistenceScope.Solution, "Melmedex.Polyflow.Addin:PolyflowSetup", new Version(21, 1, 37, 0), new Version(21, 1, 0, 0));
            context.MigrationManager.RegisterMigrationHandler(meshReadingModeMigrationHandler);
            this.MigrationHandlers.Add(meshReadingModeMigrationHandler);
        }
    }
}
