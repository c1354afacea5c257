using System.Collections.Generic;
using Melmedex.Addins.Infrastructure.Interfaces;
using Melmedex.Addins.Infrastructure.Providers.Objects;
using Melmedex.Addins.Infrastructure.Providers.Objects.Interfaces;
using Melmedex.Addins.Infrastructure.Solving.Data;
using Melmedex.Addins.Infrastructure.Solving.Interfaces;
using Melmedex.Addins.Infrastructure.Solving.Progress;
using Melmedex.Addins.Infrastructure.Solving.Progress.Interfaces;
using Melmedex.Addins.Infrastructure.Solving.Queries;
using Melmedex.Addins.Infrastructure.Solving.Sandboxing;
using Melmedex.Addins.Infrastructure.Solving.Sec;
using Melmedex.Addins.Infrastructure.Solving.Sec.Interfaces;
using Melmedex.Addins.Infrastructure.Solving.Updating.InformationProviders;
using Melmedex.Addins.Infrastructure.Solving.Utilities;
using Melmedex.Addins.Infrastructure.StaticHelpers;
using Melmedex.Core.Commands;
using Melmedex.Core.Locale;
using Melmedex.JobManager.Data;
using Melmedex.ProjectSchematic.Data;
using Melmedex.ProjectSchematic.Queries;
using Melmedex.ProjectSchematic.Update;

namespace Melmedex.Addins.Infrastructure.Solving.SolverTaskObjects
{
    /// <summary>
    /// Interacts with the <see cref="CurrentContext"/> in order to create an instance of a <see cref="SolverTask"/>.
    /// </summary>
    public abstract class SolverTaskCreator : IProvideGeneralSecInformation, IProvideSecInteractionSettings
    {
        /// <summary>
        /// Gets the Solver Tag.
        /// </summary>
        public abstract string SolverTag { get; }

        /// <summary>
        /// Gets the SEC Plugin Names.
        /// </summary>
        public abstract IEnumerable<string> SecPluginNames { get; }

        /// <summary>
        /// Gets the SEC Bootstrap Plugin Names.
        /// </summary>
        public abstract IEnumerable<string> SecBootstrapPluginNames { get; }

        /// <summary>
        /// Gets a value indicating whether SEC should bootstrap
        /// the solver process in order to populate its working
        /// environment.
        /// </summary>
        public abstract bool BootstrapApplication { get; }

        /// <summary>
        /// Gets a value indicating whether SEC should bootstrap
        /// the solver process in order to populate its command
        /// line arguments.
        /// </summary>
        public abstract bool BootstrapArguments { get; }

        /// <summary>
        /// Gets a value indicating whether the addin requires persisted task data.
        /// </summary>
        protected internal abstract bool RequiresPersistedTaskData { get; }

        /// <summary>
        /// Gets a value indicating whether to enable the collection of stdout during solve.
        /// </summary>
        public virtual bool EnableCaptureStdout
        {
            // Defaults to true; overriding it to false changes only what is passed to the
            // component information provider created below.
            get { return true; }
        }

        /// <summary>
        /// Gets a value indicating whether to enable the collection of stderr during solve.
        /// </summary>
        public virtual bool EnableCaptureStderr
        {
            // Defaults to true; like the stdout switch, it only reaches the component information
            // provider.
            get { return true; }
        }

        /// <summary>
        /// Gets the <see cref="SandboxMode"/> to use by default.
        /// </summary>
        protected internal abstract SandboxMode DefaultSandboxMode { get; }

        /// <summary>
        /// Gets a value indicating whether the default sandboxing mode should be used for DP sandboxing when 
        /// running via the RSM REST API.
        /// </summary>
        /// <remarks>
        /// If it evaluates to false then default sandboxing mode will be used only for project sandboxing i.e.
        /// going to be skipped for design point and forced disabled for SEC purposes.
        /// </remarks>
        protected internal virtual bool ForceDefaultSandboxModeForDpViaRsm
        {
            // Defaults to false, so a project or design point update via RSM gets SandboxMode.None
            // unless a subclass overrides this to return true.
            get { return false; }
        }

        /// <summary>
        /// Gets a value indicating whether communication with SEC is enabled.
        /// </summary>
        protected internal virtual bool EnableSecCommunication
        {
            // The same value is passed both to SolverTaskSecInformation and to the component
            // information provider, so one override changes both.
            get { return true; }
        }

        /// <summary>
        /// Gets the <see cref="IDirectProgressConnectionCallback" />.
        /// </summary>
        /// <remarks>
        /// Expected to be overridden in child classes.
        /// </remarks>
        protected internal virtual IDirectProgressConnectionCallback DirectProgressConnectionCallback
        {
            // The base returns a new no-op instance on every read; the callback is used only when
            // the direct progress environment variable is set.
            get { return new NoOpDirectProgressConnectionCallback(); }
        }

        /// <summary>
        /// Creates an instance of <see cref="PersistedTaskData"/>.
        /// </summary>
        /// <param name="solverTask">The <see cref="SolverTask"/> instance.</param>
        /// <returns>An instance of <see cref="PersistedTaskData"/>.</returns>
        protected internal abstract PersistedTaskData CreatePersistedTaskData(SolverTask solverTask);

        /// <summary>
        /// Creates an instance of <see cref="SolverTaskStartTag"/>.
        /// </summary>
        /// <param name="persistedTaskData">The <see cref="PersistedTaskData"/> instance.</param>
        /// <param name="updateOptions">The <see cref="UpdateOptions"/> instance.</param>
        /// <returns>An instance of <see cref="SolverTaskStartTag"/>.</returns>
        protected internal abstract SolverTaskStartTag CreateStartTag(PersistedTaskData persistedTaskData, UpdateOptions updateOptions);

        /// <summary>
        /// Creates an instance of <see cref="SolverTaskSecInformation"/>.
        /// </summary>
        /// <param name="secProviderContainer">The <see cref="SecProviderContainer"/> instance.</param>
        /// <returns>An instance of <see cref="SolverTaskSecInformation"/>.</returns>
        /// <remarks>
        /// Any required customization to <see cref="SolverTaskSecInformation"/> should be placed within
        /// this method using a custom call to the base implementation followed by additional customization.
        /// </remarks>
        protected internal virtual SolverTaskSecInformation CreateSecInformation(SecProviderContainer secProviderContainer)
        {
            // This object is passed twice because it implements both IProvideGeneralSecInformation
            // and IProvideSecInteractionSettings.
            return new SolverTaskSecInformation(this, this, this.EnableSecCommunication, secProviderContainer, this.GetDirectProgressConnectionIfEnabled());
        }

        /// <summary>
        /// Gets an <see cref="IDirectProgressConnectionCallback" />.
        /// </summary>
        /// <returns>An instance of <see cref="IDirectProgressConnectionCallback" />.</returns>
        private IDirectProgressConnectionCallback GetDirectProgressConnectionIfEnabled()
        {
            // Disabled by default, need to enable with environment variable "WB_ENABLE_DIRECT_PROGRESS_CONNECTION=1".
            if (ProgressUtilities.IsDirectProgressConnectionEnabled)
            {
                // A subclass override is reached only here, so without the environment variable
                // its Connect is never called through this path.
                return this.DirectProgressConnectionCallback;
            }

            // A no-op is returned rather than null, so callers can call Connect without first
            // checking whether the connection is enabled.
            return new NoOpDirectProgressConnectionCallback();
        }

        /// <summary>
        /// Creates an instance of <see cref="SolverTaskSandboxInformation"/>.
        /// </summary>
        /// <param name="sandboxMode">The <see cref="SandboxMode"/> to use.</param>
        /// <returns>An instance of <see cref="SolverTaskSandboxInformation"/>.</returns>
        protected internal abstract SolverTaskSandboxInformation CreateSandboxInformation(SandboxMode sandboxMode);

        /// <summary>
        /// Creates an instance of <see cref="SolverTask"/> for foreground use.
        /// </summary>
        /// <returns>An instance of <see cref="SolverTask"/>.</returns>
        protected internal abstract SolverTask CreateSolverTaskForForeground();

        /// <summary>
        /// Creates an instance of <see cref="SolverTask"/> for background use.
        /// </summary>
        /// <returns>An instance of <see cref="SolverTask"/>.</returns>
        protected internal abstract SolverTask CreateSolverTaskForBackground();

        /// <summary>
        /// Creates an instance of <see cref="SolverTask"/> for rsm use.
        /// </summary>
        /// <returns>An instance of <see cref="SolverTask"/>.</returns>
        protected internal abstract SolverTask CreateSolverTaskForRsm();

        /// <summary>
        /// Creates an instance of <see cref="IUadpInformationProvider" />.
        /// </summary>
        /// <param name="updateOptions">The <see cref="UpdateOptions" />.</param>
        /// <returns>An instance of <see cref="IUadpInformationProvider" />.</returns>
        /// <remarks>
        /// A default implementation is provided but may be overridden to return an empty or custom implementation of <see cref="IUadpInformationProvider" />.
        /// </remarks>
        protected internal virtual IUadpInformationProvider CreateUadpInformationProvider(UpdateOptions updateOptions)
        {
            // The result may be replaced later by an RSM design point override, so an override of
            // this method is not always what SEC receives.
            return new UadpInformationProvider(updateOptions);
        }

        /// <summary>
        /// Creates an instance of <see cref="IComponentInformationProvider" />.
        /// </summary>
        /// <param name="componentSolveSettingsEntity">The <see cref="ComponentSolveSettingsEntity"/> instance.</param>
        /// <param name="updateOptions">The <see cref="UpdateOptions" />.</param>
        /// <returns>An instance of <see cref="IComponentInformationProvider" />.</returns>
        protected internal virtual IComponentInformationProvider CreateComponentInformationProvider(ComponentSolveSettingsEntity componentSolveSettingsEntity, UpdateOptions updateOptions)
        {
            // The license stats id comes from the update options, while the capture and SEC flags
            // come from this creator's virtual properties.
            return new ComponentSolveSettingsEntityComponentParallelInformationProvider(
                componentSolveSettingsEntity, this.EnableSecCommunication, updateOptions.LicenseStatsId, this.EnableCaptureStdout, this.EnableCaptureStderr);
        }

        /// <summary>
        /// Gets the <see cref="ComponentSettingsForRsmDpUpdateEntity" />.
        /// </summary>
        /// <param name="componentSolveSettingsEntity">The <see cref="ComponentSolveSettingsEntity"/> instance.</param>
        /// <returns>An instance of <see cref="ComponentSettingsForRsmDpUpdateEntity" />.</returns>
        /// <remarks>
        /// Expected to be overridden in child classes.
        /// </remarks>
        protected internal virtual ComponentSettingsForRsmDpUpdateEntity GetComponentSettingsForRsmDpUpdate(ComponentSolveSettingsEntity componentSolveSettingsEntity)
        {
            // Returning null from an override skips the RSM design point override of the UADP
            // information in the update starter.
            return BaseGetComponentSettingsForRsmDpUpdateQuery.GetComponentSettingsForRsmDpUpdateFromContainer(componentSolveSettingsEntity.Container);
        }

        /// <summary>
        /// Should be overridden in child classes to create the appropriate object.
        /// </summary>
        /// <param name="componentSettingsForRsmDpUpdateEntity">The <see cref="ComponentSettingsForRsmDpUpdateEntity" />.</param>
        /// <returns>An object that implements IComponentSettingsForRsmDpUpdateProvider.</returns>
        protected internal virtual IComponentSettingsForRsmDpUpdateProvider CreateComponentSettingsForRsmDpUpdateProvider(ComponentSettingsForRsmDpUpdateEntity componentSettingsForRsmDpUpdateEntity)
        {
            // Called only when GetComponentSettingsForRsmDpUpdate returned a non-null entity.
            return new ComponentSettingsForRsmDpUpdateProvider(componentSettingsForRsmDpUpdateEntity);
        }

        /// <summary>
        /// Creates an object of type <see cref="IUpdateOptionsProvider"/> after overriding certain properties with those of <paramref name="componentSettingsForRsmDpUpdate"/>.
        /// </summary>
        /// <param name="updateOptions">The <see cref="UpdateOptions"/>.</param>
        /// <param name="componentSettingsForRsmDpUpdate">The <see cref="ComponentSettingsForRsmDpUpdateEntity"/>.</param>
        /// <returns>An instance of <see cref="IUpdateOptionsProvider"/>.</returns>
        protected internal virtual IUpdateOptionsProvider GetComponentOverriddenUpdateOptions(
            IUpdateOptionsProvider updateOptions, 
            IComponentSettingsForRsmDpUpdateProvider componentSettingsForRsmDpUpdate)
        {
            // The result wraps the given options and the component settings; it does not change
            // either argument.
            return new ComponentOverriddenUpdateOptionsProvider(updateOptions, componentSettingsForRsmDpUpdate);
        }
    }
}
