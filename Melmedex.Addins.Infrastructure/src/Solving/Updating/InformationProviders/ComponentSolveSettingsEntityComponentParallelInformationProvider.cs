using System;
using Melmedex.Addins.Infrastructure.Solving.Interfaces;
using Melmedex.JobManager.Data;

namespace Melmedex.Addins.Infrastructure.Solving.Updating.InformationProviders
{
    /// <summary>
    /// The ComponentSolveSettingsEntity.ExecutionMode/ComponentSolveSetting entity backed implementation of both IComponentInformationProvider and IParallelInformationProvider.
    /// </summary>
    public class ComponentSolveSettingsEntityComponentParallelInformationProvider : IComponentInformationProvider, IParallelInformationProvider, ILicenseInformationProvider
    {
        /// <summary>
        /// The number of processes option for the Component based parallel settings.
        /// </summary>
        private readonly int numberOfProcesses;
        /// <summary>
        /// The execution mode option for the Component based parallel settings.
        /// </summary>
        private readonly string executionMode;
        /// <summary>
        /// Whether the solver task is being updated via RSM.
        /// </summary>
        private readonly bool isRsmUpdate;
        /// <summary>
        /// Whether communication is enabled with the SEC for the Component being updated.
        /// </summary>
        private readonly bool enableCommunication;

        /// <summary>
        /// The license stats ID
        /// </summary>
        private readonly string licenseStatId;

        /// <summary>
        /// Whether to capture stdout to the uf_xx file.
        /// </summary>
        private readonly bool enableCaptureStdout;
        /// <summary>
        /// Whether to capture stderr to the ufsol file.
        /// </summary>
        private readonly bool enableCaptureStderr;

        /// <summary>
        /// Creates a new instance of <see cref="ComponentSolveSettingsEntityComponentParallelInformationProvider"/>.
        /// </summary>
        /// <param name="componentSolveSettingsEntity">The ComponentSolveSettingsEntity to read the data from.</param>
        /// <param name="enableCommunication">If Communication is enabled with current process.</param>
        /// <param name="licenseStatId">The license stat id</param>
        /// <param name="enableCaptureStdout">Whether to capture Stdout.</param>
        /// <param name="enableCaptureStderr">Whether to capture Stderr.</param>
        public ComponentSolveSettingsEntityComponentParallelInformationProvider(ComponentSolveSettingsEntity componentSolveSettingsEntity, bool enableCommunication, string licenseStatId,
            bool enableCaptureStdout, bool enableCaptureStderr)
        {
            // Settings are copied from the entity when the object is built, so later changes to
            // the entity are not seen.
            if (componentSolveSettingsEntity == null)
            {
                throw new ArgumentNullException("componentSolveSettingsEntity");
            }

            numberOfProcesses = componentSolveSettingsEntity.NumberOfProcesses;
            executionMode = componentSolveSettingsEntity.ExecutionMode;
            // True only for the RSMUPDATE update option; every other run mode counts as a non-RSM
            // update.
            isRsmUpdate = componentSolveSettingsEntity.UpdateOption == JobRunMode.RSMUPDATE;
            this.enableCommunication = enableCommunication;
            this.licenseStatId = licenseStatId;
            this.enableCaptureStdout = enableCaptureStdout;
            this.enableCaptureStderr = enableCaptureStderr;
        }

        /// <inheritdoc/>
        public virtual int NumberOfProcesses
        {
            get
            {
                return numberOfProcesses;
            }
        }

        /// <inheritdoc/>
        public virtual string ExecutionMode
        {
            get
            {
                return executionMode;
            }
        }

        /// <inheritdoc/>
        public bool IsRsmUpdate
        {
            get
            {
                return isRsmUpdate;
            }
        }

        /// <inheritdoc/>
        public bool EnableCommunication
        {
            get
            {
                return enableCommunication;
            }
        }

        /// <inheritdoc/>
        public bool EnableCaptureStdout
        {
            get
            {
                return enableCaptureStdout;
            }
        }

        /// <inheritdoc/>
        public bool EnableCaptureStderr
        {
            get
            {
                return enableCaptureStderr;
            }
        }

        /// <inheritdoc/>
        public string LicenseStatsId
        {
            get
            {
                return licenseStatId;
            }
        }
    }
}
