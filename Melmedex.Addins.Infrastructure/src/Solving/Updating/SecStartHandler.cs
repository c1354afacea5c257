using System;
using System.Collections.Generic;
using Melmedex.Addins.Infrastructure.Exceptions;
using Melmedex.Addins.Infrastructure.Interfaces;
using Melmedex.Addins.Infrastructure.Providers.Objects.Interfaces;
using Melmedex.Addins.Infrastructure.Solving.Data;
using Melmedex.Addins.Infrastructure.Solving.Interfaces;
using Melmedex.Addins.Infrastructure.Solving.Sec;
using Melmedex.Addins.Infrastructure.Solving.Sec.Communication;
using Melmedex.Addins.Infrastructure.Solving.SolverTaskObjects;
using Melmedex.Core.Commands;
using Melmedex.JobManager.Data;

namespace Melmedex.Addins.Infrastructure.Solving.Updating
{
    /// <summary>
    /// Class for handling start SEC logic and evaluating settings.
    /// </summary>
    internal class SecStartHandler
    {
        /// <summary>
        /// The populator of input files to use for starting the solver.
        /// </summary>
        private readonly ISecInputPopulator inputPopulator;
        /// <summary>
        /// The expert properties to use when starting the solver.
        /// </summary>
        private readonly ExpertProperties expertProperties;

        /// <summary>
        /// The given ISolutionSettingsEntityProvider.
        /// </summary>
        private readonly ISolutionSettingsEntityProvider componentSolveSettingsEntity;
        /// <summary>
        /// The given <see cref="JobRunMode"/>.
        /// </summary>
        private readonly JobRunMode runMode;
        /// <summary>
        /// The SolverTask being used.
        /// </summary>
        private readonly SolverTask task;
        /// <summary>
        /// The sandbox being used.
        /// </summary>
        private readonly SolverTaskSandbox sandbox;

        /// <summary>
        /// Constructor of SecStartHandler.
        /// </summary>
        /// <param name="task">The <see cref="SolverTask"/> being started.</param>
        /// <param name="sandbox">The <see cref="SolverTaskSandbox"/> being used.</param>
        /// <param name="inputPopulator">The <see cref="ISecInputPopulator"/> implementation being used to generate the input file to be used to start the solver.</param>
        /// <param name="componentSolveSettingsEntity">The <see cref="ISolutionSettingsEntityProvider"/> to use.</param>
        /// <param name="expertProperties">The <see cref="ExpertProperties"/> to use.</param>
        /// <param name="runMode">The <see cref="JobRunMode"/>.</param>
        internal SecStartHandler(SolverTask task, SolverTaskSandbox sandbox, ISecInputPopulator inputPopulator,
            ISolutionSettingsEntityProvider componentSolveSettingsEntity, ExpertProperties expertProperties, JobRunMode runMode)
        {
            // Expert properties are the only optional argument; every use of them below either
            // checks for null or passes them on.
            if (task == null)
            {
                throw new ArgumentNullException("task");
            }
            if (inputPopulator == null)
            {
                throw new ArgumentNullException("inputPopulator");
            }
            if (componentSolveSettingsEntity == null)
            {
                throw new ArgumentNullException("componentSolveSettingsEntity");
            }
            if (sandbox == null)
            {
                throw new ArgumentNullException("sandbox");
            }

            this.task = task;
            this.inputPopulator = inputPopulator;
            this.runMode = runMode;
            this.componentSolveSettingsEntity = componentSolveSettingsEntity;
            this.sandbox = sandbox;
            this.expertProperties = expertProperties;
        }

        /// <summary>
        /// Handles setting up the builder for use in starting the SEC.
        /// </summary>
        /// <param name="workingDirectory">The working directory.</param>
        /// <param name="enableCommunication">Enable communication.</param>
        /// <param name="plugins">The plugins to use.</param>
        /// <param name="bootstrap">The bootstrap plugins to use.</param>
        /// <param name="secInputWriter">The <see cref="AddinSecInputWriter"/> to use.</param>
        /// <param name="expertProperties">The <see cref="ExpertProperties"/> to use.</param>
        internal static void HandleSecBuilderSetup(string workingDirectory, bool enableCommunication, IEnumerable<string> plugins, IEnumerable<string> bootstrap, AddinSecInputWriter secInputWriter, ExpertProperties expertProperties)
        {
            // Copying the SEC into the working directory carries the plugin selection with it;
            // otherwise the list is written as input unless enforcement is disabled.
            if (SecUtilities.RunningSecFromWorkingDirectory)
            {
                var addinBuilderModuleCollections = SecUtilities.AddInternalModulesToAddinModuleCollections(plugins, bootstrap, expertProperties, enableCommunication);
                SecBuilder.CopySecToWorkingDirectoryWithSelectivePlugins(workingDirectory, addinBuilderModuleCollections.Item1, addinBuilderModuleCollections.Item2);
            }
            else if (!SecUtilities.DisableSelectivePluginEnforcement)
            {
                secInputWriter.WriteSelectivePluginList(SecUtilities.AllModulesForSelectivePluginLoading(plugins, bootstrap, expertProperties, enableCommunication));
            }
        }

        /// <summary>
        /// Does the necessary startup logic and evaluates settings.
        /// </summary>
        /// <param name="secInputInformation">The <see cref="SolverTaskSecInformation"/> given the workspace data.</param>
        /// <param name="plugins">The given plugins</param>
        /// <param name="bootstrapPlugins">The given bootstrap plugins</param>
        /// <param name="startObject">The <see cref="ICanStartSolverTask"/> or <c>null</c>.</param>
        /// <param name="startTag">Additional data used for starting a solver using the SolverTask pattern.</param>
        /// <param name="containerLocked"> Whether the container is locked.</param>
        /// <returns>The resultant startup data.</returns>
        internal SecCreationData HandleSecStartLogic(SolverTaskSecInformation secInputInformation, IEnumerable<string> plugins, IEnumerable<string> bootstrapPlugins,
          ICanStartSolverTask startObject, SolverTaskStartTag startTag, bool containerLocked)
        {
            if (secInputInformation == null)
            {
                throw new ArgumentNullException("secInputInformation");
            }

            var secInputWriter = new AddinSecInputWriter(sandbox.WorkingDirectory);
            // The solver tag is written before any common or populator input.
            secInputWriter.WriteSolverTag(secInputInformation.GeneralSecInformation.SolverTag);

            // Common data, including mock output and expert properties, is written before the
            // populator so that reserved and duplicate name checks see the built-in inputs.
            WriteCommonData(secInputInformation.UadpInformation, startObject, startTag, secInputWriter, containerLocked);
            inputPopulator.PopulateInputFile(secInputInformation.UadpInformation, secInputInformation.ComponentInformation, task.Container.ContainerReference, secInputWriter, task.WorkingDirectory, containerLocked, false);
            // Pending writes are flushed and then turned off, so the additional information below
            // is written straight away and not queued.
            secInputWriter.FlushPendingWrites();
            secInputWriter.DisablePendingWrites = true;
            // Write additional AddinSecInput object properties that weren't passed to the creation of SolverTaskSecInformation
            SecUtilities.WriteAdditionalInformation(secInputWriter, expertProperties, secInputInformation, secInputInformation.SecInteractionSettings,
                    secInputInformation.GeneralSecInformation.EnableCaptureStdout, secInputInformation.GeneralSecInformation.EnableCaptureStderr);

            // The channel is created and initialised before the builder setup, so handlers are
            // registered before the SEC can start talking.
            var communicationChannel = HandleSecCommunicationStartLogic(secInputInformation, startObject, startTag);

            // Setup for use in starting SEC
            HandleSecBuilderSetup(sandbox.WorkingDirectory, secInputInformation.EnableCommunication, plugins, bootstrapPlugins, secInputWriter, expertProperties);

            return new SecCreationData(secInputWriter, communicationChannel);
        }

        /// <summary>
        /// Does the necessary common startup logic and evaluates settings.
        /// </summary>
        /// <param name="uadpInformation">The <see cref="IUadpInformationProvider"/> associated with this instance.</param>
        /// <param name="startObject">The <see cref="ICanStartSolverTask"/> or <c>null</c>.</param>
        /// <param name="startTag">The <see cref="SolverTaskStartTag"/> being used.</param>
        /// <param name="secInputWriter">The <see cref="AddinSecInputWriter"/> to write input to.</param>
        /// <param name="containerLocked"> Whether the container is locked.</param>
        private void WriteCommonData(IUadpInformationProvider uadpInformation, ICanStartSolverTask startObject, SolverTaskStartTag startTag, AddinSecInputWriter secInputWriter, bool containerLocked)
        {
            if (startObject != null)
            {
                var customizeWriteProvider = startObject as ICustomizeSecInput;
                if (customizeWriteProvider != null)
                {
                    customizeWriteProvider.AddAdditionalSecInputs(task, startTag, secInputWriter, componentSolveSettingsEntity, expertProperties, uadpInformation);
                    if (customizeWriteProvider.UseDirectArgumentWriting)
                    {
                        // The last argument is true only when the task is a SolverRsmTask.
                        customizeWriteProvider.WriteArguments(task, startTag, task is SolverRsmTask, secInputWriter.WriteArguments);
                    }
                }
            }

            // Mock output is written after customized inputs so that the EnableTesting check can
            // see an expert-defined modifier.
            if (MockOutputHandler.CheckMockOutputEnvironmentVariables())
            {
                var mockOutputHandler = new MockOutputHandler();
                mockOutputHandler.WriteMockOutputData(expertProperties, secInputWriter, task.Container.ContainerReference, containerLocked);
            }

            // Expert properties are skipped when null or unsupported in the current run mode, and
            // the cluster overrides below are skipped with them.
            if (expertProperties != null && expertProperties.IsSupportedDuringRunMode(runMode))
            {
                // Pending input is flushed first so that name clashes with already written inputs
                // are detected by WriteExpertProperties.
                secInputWriter.FlushPendingWrites();
                try
                {
                    secInputWriter.WriteExpertProperties(expertProperties);
                }
                catch (ReservedInputOrModifierException ex)
                {
                    // Reserved and duplicate name errors are rethrown as user-readable failures,
                    // with the original kept as the inner exception.
                    throw new UserReadableFailureException("The Expert Properties, " + ex.Name + " is reserved for internal use and must be renamed", ex);
                }
                catch (DuplicateInputOrModifierException ex)
                {
                    throw new UserReadableFailureException("The Expert Properties, " + ex.Name + " is defined multiple times.  Remove one of the definitions", ex);
                }

                if (expertProperties.IsInputDefined("AdHocSlaveMachineList"))
                {
                    // An ad hoc machine list turns on ad hoc distribution and sets the reserved
                    // BatchQueueType modifier to ADHOC.
                    secInputWriter.WriteAdHocDistributedOn();
                    secInputWriter.WriteReservedModifier("BatchQueueType", "ADHOC");
                }
                if (expertProperties.IsInputDefined("RsmSlaveMachineListOverride"))
                {
                    secInputWriter.WriteOverrideRsmMachineList();
                }
            }
        }

        /// <summary>
        /// Does the necessary communication start logic and evaluates settings.
        /// </summary>
        /// <param name="secInputInformation">The <see cref="SolverTaskSecInformation"/> given the workspace data.</param>
        /// <param name="startObject">The <see cref="ICanStartSolverTask"/> that is starting the solver or <c>null</c>.</param>
        /// <param name="startTag">The <see cref="SolverTaskStartTag"/> being used.</param>
        /// <returns>The resultant <see cref="SecCommunicationChannelBase"/>.</returns>
        private SecCommunicationChannelBase HandleSecCommunicationStartLogic(SolverTaskSecInformation secInputInformation, ICanStartSolverTask startObject, SolverTaskStartTag startTag)
        {
            var communicationChannel = SecCommunicationChannelFactory.NewSecCommunicationChannel(sandbox, secInputInformation, expertProperties);
            // Internal handlers are registered before those of the start object.
            SecCommunicationHandlers.RegisterInternalCommunicationHandlers(communicationChannel, task.Container.ContainerReference);

            var startObjectAsRegistrar = startObject as IRegisterSecPacketHandlers;
            if (startObjectAsRegistrar != null)
            {
                communicationChannel.RegisterCollectionOfCallbackObjects(startObjectAsRegistrar.GetPacketHandlerObjectsToRegister(task, startTag, componentSolveSettingsEntity, expertProperties));
                communicationChannel.RegisterCollectionOfCallbackFunctions(startObjectAsRegistrar.GetPacketHandlerFunctionsToRegister(task, startTag, componentSolveSettingsEntity, expertProperties));
            }

            // Initialize is called only after all handlers are registered.
            communicationChannel.Initialize();
            return communicationChannel;
        }
    }
}
