using Melmedex.Core.Units;
using Melmedex.JobManager.Data;

namespace Melmedex.Addins.Infrastructure.Providers.Objects.Interfaces
{
    /// <summary>
    /// Represents a SolutionSettingsEntity data provider.
    /// </summary>
    public interface ISolutionSettingsEntityProvider
    {
        /// <summary>
        /// Gets whether polling is enabled.
        /// </summary>
        bool EnablePolling { get; }

        /// <summary>
        /// Gets the current execution mode.
        /// </summary>
        string ExecutionMode { get; }

        /// <summary>
        /// Gets the number of processes allocated.
        /// </summary>
        int NumberOfProcesses { get; }

        /// <summary>
        /// Gets the polling interval.
        /// </summary>
        Quantity PollingInterval { get; }

        /// <summary>
        /// Gets the current job run mode.
        /// </summary>
        JobRunMode UpdateOption { get; }

        /// <summary>
        /// Gets the real object - <see cref="ComponentSolveSettingsEntity"/>.
        /// </summary>
        ComponentSolveSettingsEntity RealObject { get; }
    }
}
