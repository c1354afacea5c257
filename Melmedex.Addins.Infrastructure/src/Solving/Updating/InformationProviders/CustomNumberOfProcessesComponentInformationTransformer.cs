using Melmedex.Addins.Infrastructure.Solving.Interfaces;
using Melmedex.JobManager.Data;

namespace Melmedex.Addins.Infrastructure.Solving.Updating.InformationProviders
{
    /// <summary>
    /// A derived class of <see cref="ComponentSolveSettingsEntityComponentParallelInformationProvider"/> for use in setting custom instance parallel counts.
    /// </summary>
    public class CustomNumberOfProcessesComponentInformationProvider : ComponentSolveSettingsEntityComponentParallelInformationProvider
    {
        /// <summary>
        /// The number of processes to use.
        /// </summary>
        private readonly int numberOfProcesses;

        /// <summary>
        /// Creates a new instance of <see cref="CustomNumberOfProcessesComponentInformationProvider"/>
        /// </summary>
        /// <param name="componentSolveSettingsEntity">The ComponentSolveSettingsEntity to read the data from.</param>
        /// <param name="enableCommunication">If Communication disabled for Component</param>
        /// <param name="numberOfProcesses">The number of processes.</param>
        /// <param name="licenseStatId">The license stats id</param>
        /// <param name="enableCaptureStdout">Whether to capture Stdout.</param>
        /// <param name="enableCaptureStderr">Whether to capture Stderr.</param>
        public CustomNumberOfProcessesComponentInformationProvider(ComponentSolveSettingsEntity componentSolveSettingsEntity, bool enableCommunication, int numberOfProcesses, string licenseStatId,
            bool enableCaptureStdout, bool enableCaptureStderr)
            : base(componentSolveSettingsEntity, enableCommunication, licenseStatId, enableCaptureStdout, enableCaptureStderr)
        {
            // This value hides the base process count; the execution mode is derived from it, not
            // read from the entity.
            this.numberOfProcesses = numberOfProcesses;
        }

        /// <inheritdoc/>
        public override int NumberOfProcesses
        {
            get
            {
                return numberOfProcesses;
            }
        }

        /// <inheritdoc/>
        public override string ExecutionMode
        {
            get
            {
                // Exactly 1 gives Serial; any other count, including 0 or negative, gives
                // Parallel. For example, 4 gives Parallel.
                return NumberOfProcesses == 1 ? "Serial" : "Parallel";
            }
        }
    }
}
