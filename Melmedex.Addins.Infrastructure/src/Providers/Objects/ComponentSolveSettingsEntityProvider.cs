/*
 * Exposes each solve setting of a ComponentSolveSettingsEntity through
 * ISolutionSettingsEntityProvider, reading the wrapped entity at each call so that later changes
 * to the entity show through.
 */
using Melmedex.Addins.Infrastructure.Providers.Objects.Interfaces;
using Melmedex.Core.Units;
using Melmedex.JobManager.Data;

namespace Melmedex.Addins.Infrastructure.Providers.Objects
{
    /// <summary>
    /// Reads the solve settings of a component from its settings entity.
    /// </summary>
    public class ComponentSolveSettingsEntityProvider : ISolutionSettingsEntityProvider
    {
        private readonly ComponentSolveSettingsEntity entity;

        public ComponentSolveSettingsEntityProvider(ComponentSolveSettingsEntity entity)
        {
            // A null entity is refused here, so every getter can read it without a check.
            if (entity == null)
            {
                throw new System.ArgumentNullException("entity");
            }

            this.entity = entity;
        }

        public bool EnablePolling { get { return entity.EnablePolling; } }
        public string ExecutionMode { get { return entity.ExecutionMode; } }
        public int NumberOfProcesses { get { return entity.NumberOfProcesses; } }
        public Quantity PollingInterval { get { return entity.PollingInterval; } }
        public JobRunMode UpdateOption { get { return entity.UpdateOption; } }
        /// <summary>
        /// The wrapped entity itself, for callers that need more than the interface gives.
        /// </summary>
        public ComponentSolveSettingsEntity RealObject { get { return entity; } }
    }
}
