/*
 * Builds and starts one solver task, taking every solver-specific object from an injected
 * SolverTaskCreator. StartUpdate first picks foreground, background or RSM task creation from the
 * component's update option, or forces foreground with a warning when the update options demand
 * it. It then builds, in order, the optional persisted task data, the start tag, the UADP and
 * component information providers, the SEC information and the sandbox information. Finally it
 * passes them all to SolverTask.Start on the current write context. Only task creation and
 * persisted-data creation run inside a container write lock.
 */
using System;
using Melmedex.Addins.Infrastructure.Interfaces;
using Melmedex.Addins.Infrastructure.Solving.Data;
using Melmedex.Addins.Infrastructure.Solving.Interfaces;
using Melmedex.Addins.Infrastructure.Solving.Progress.Interfaces;
using Melmedex.Addins.Infrastructure.Solving.Sandboxing;
using Melmedex.Addins.Infrastructure.Solving.Sec;
using Melmedex.Addins.Infrastructure.Solving.Sec.Interfaces;
using Melmedex.Addins.Infrastructure.Solving.Utilities;
using Melmedex.Addins.Infrastructure.StaticHelpers;
using Melmedex.Core.Commands;
using Melmedex.Core.Locale;
using Melmedex.JobManager.Data;
using Melmedex.ProjectSchematic;
using Melmedex.ProjectSchematic.Data;
using Melmedex.ProjectSchematic.Update;

namespace Melmedex.Addins.Infrastructure.Solving.SolverTaskObjects
{
    /// <summary>
    /// Initiates non-sharing solver updates given a <see cref="SolverTaskCreator"/>.
    /// </summary>
    public class SolverTaskUpdateStarter
    {
        /// <summary>
        /// This is the starter's only state, and StartUpdate asks it again for every object on each
        /// call.
        /// </summary>
        private readonly SolverTaskCreator solverTaskCreator;

        /// <summary>
        /// Initializes a new instance of the <see cref="SolverTaskUpdateStarter"/> class.
        /// </summary>
        /// <param name="solverTaskCreator">The <see cref="SolverTaskCreator"/>.</param>
        public SolverTaskUpdateStarter(SolverTaskCreator solverTaskCreator)
        {
            if (solverTaskCreator == null)
            {
                throw new ArgumentNullException("solverTaskCreator");
            }

            this.solverTaskCreator = solverTaskCreator;
        }

        /// <summary>
        /// Starts the update process.
        /// </summary>
        /// <param name="startObject">Object to start the update process.</param>
        /// <param name="componentSolveSettings">The <see cref="ComponentSolveSettingsEntity" />.</param>
        /// <param name="updateOptions">System-level update options.</param>
        /// <returns>
        /// An instance of <see cref="UpdateState"/>.
        /// </returns>
        public UpdateState StartUpdate(
            ICanStartSolverTask startObject,
            ComponentSolveSettingsEntity componentSolveSettings,
            UpdateOptions updateOptions)
        {
            // updateOptions is not checked here, but it is dereferenced later on every path that
            // gets that far, so callers must also pass it non-null.
            if (componentSolveSettings == null)
            {
                throw new ArgumentNullException("componentSolveSettings");
            }

            SolverTask solverTask;
            // The order of the tests matters. Parallel is tested first, so it never triggers the
            // warning. The force check comes before SeparateProcess and SchedulerRsm, so a forced
            // SchedulerRsm component is created as a foreground task.
            if (componentSolveSettings.UpdateOption == JobRunMode.Parallel)
            {
                // Foreground update
                using (CurrentContext.AsWriteContext.ContainerWriteLock(componentSolveSettings.Container.ContainerReference))
                {
                    solverTask = this.solverTaskCreator.CreateSolverTaskForForeground();
                }
            }
            else if (updateOptions.ShouldForceForeground(componentSolveSettings.ConfiguredQueue))
            {
                // The warning names the configured option and Parallel and is attached to the
                // component's container.
                ErrorHelper.PublishWarningMessage(
                    Message.Format("The Update Option {0} is not valid for this update, switching to the {1} Update Option.", componentSolveSettings.UpdateOption, JobRunMode.Parallel),
                    "ForceForegroundUpdate",
                    "CFXAddin",
                    componentSolveSettings.Container.ContainerReference);

                // Force foreground update
                using (CurrentContext.AsWriteContext.ContainerWriteLock(componentSolveSettings.Container.ContainerReference))
                {
                    solverTask = this.solverTaskCreator.CreateSolverTaskForForeground();
                }
            }
            else if (componentSolveSettings.UpdateOption == JobRunMode.SeparateProcess)
            {
                // Background update
                using (CurrentContext.AsWriteContext.ContainerWriteLock(componentSolveSettings.Container.ContainerReference))
                {
                    solverTask = this.solverTaskCreator.CreateSolverTaskForBackground();
                }
            }
            else if (componentSolveSettings.UpdateOption == JobRunMode.SchedulerRsm)
            {
                // Rsm update
                using (CurrentContext.AsWriteContext.ContainerWriteLock(componentSolveSettings.Container.ContainerReference))
                {
                    solverTask = this.solverTaskCreator.CreateSolverTaskForRsm();
                }
            }
            else
            {
                // This is reached only for an option other than the three handled ones, and only
                // when foreground was not forced.
                throw new InvalidOperationException("Invalid update option: " + componentSolveSettings.UpdateOption);
            }

            // This stays null unless the creator requires persisted data. It runs before
            // solverTask is checked for null, so CreatePersistedTaskData could be handed a null
            // task.
            PersistedTaskData persistedTaskData = null;
            if (this.solverTaskCreator.RequiresPersistedTaskData)
            {
                using (CurrentContext.AsWriteContext.ContainerWriteLock(componentSolveSettings.Container.ContainerReference))
                {
                    persistedTaskData = this.solverTaskCreator.CreatePersistedTaskData(solverTask);
                }
            }

            // A null result from any of the three Create methods is first caught here, before any
            // provider or tag is built.
            if (solverTask == null)
            {
                throw new InvalidOperationException("Expected a SolverTask object to have been created");
            }

            var startTag = this.solverTaskCreator.CreateStartTag(persistedTaskData, updateOptions);

            IUadpInformationProvider uadpInformationProvider = this.solverTaskCreator.CreateUadpInformationProvider(updateOptions);
            IComponentInformationProvider componentInformationProvider = this.solverTaskCreator.CreateComponentInformationProvider(componentSolveSettings, updateOptions);

            // If this returns null, the default UADP provider is kept. Otherwise the provider is
            // replaced by one built from those RSM settings, updateOptions and the current
            // provider.
            var componentSettingsForRsmDpUpdate = this.solverTaskCreator.GetComponentSettingsForRsmDpUpdate(componentSolveSettings);
            if (componentSettingsForRsmDpUpdate != null)
            {
                uadpInformationProvider = InformationProviderUtilities.OverrideWithComponentSettingsForRsmDpUpdate(
                    this.solverTaskCreator.CreateComponentSettingsForRsmDpUpdateProvider(componentSettingsForRsmDpUpdate),
                    updateOptions, uadpInformationProvider);
            }

            // The base CreateSecInformation passes the creator itself as both SEC information
            // source and interaction settings. It also passes a no-op progress callback unless the
            // environment variable enables the direct connection.
            var secInformation = this.solverTaskCreator.CreateSecInformation(
                new SecProviderContainer(
                    uadpInformationProvider: uadpInformationProvider, 
                    componentInformationProvider: componentInformationProvider));

            // An override of CreateSecInformation might not carry the UADP provider through, so
            // this is checked before sandboxing and start.
            if (secInformation.UadpInformation == null)
            {
                throw new InvalidOperationException("Expected the UadpInformation to have been passed to the SecInformation");
            }

            SolverTaskSandboxInformation sandboxInformation;

            // With an RSM project or design point update and no forcing, the mode is
            // SandboxMode.None. In every other case the creator's DefaultSandboxMode is used.
            if (updateOptions.IsProjectOrDpUpdateViaRsm && !this.solverTaskCreator.ForceDefaultSandboxModeForDpViaRsm)
            {
                sandboxInformation = this.solverTaskCreator.CreateSandboxInformation(SandboxMode.None);
            }
            else
            {
                sandboxInformation = this.solverTaskCreator.CreateSandboxInformation(this.solverTaskCreator.DefaultSandboxMode);
            }

            if (startTag == null)
            {
                throw new InvalidOperationException("Expected an instance of SolverTaskStartTag.");
            }

            // Start receives the write context directly, and no container lock is held at this
            // point.
            return solverTask.Start(CurrentContext.AsWriteContext, startObject, startTag, sandboxInformation, secInformation);
        }
    }
}
