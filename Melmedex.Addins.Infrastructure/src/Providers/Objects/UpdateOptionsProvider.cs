/*
 * Adapts the framework's UpdateOptions to IUpdateOptionsProvider, reading each value from the
 * wrapped object at each call instead of keeping a snapshot. This is the plain provider.
 * ComponentOverriddenUpdateOptionsProvider takes an IUpdateOptionsProvider such as this one and
 * replaces its core count and parallel settings with a component's own.
 */
using System.Collections.Generic;
using Melmedex.Addins.Infrastructure.Providers.Objects.Interfaces;
using Melmedex.ProjectSchematic.Update;

namespace Melmedex.Addins.Infrastructure.Providers.Objects
{
    /// <summary>
    /// Reads the update options of the update framework.
    /// </summary>
    public class UpdateOptionsProvider : IUpdateOptionsProvider
    {
        private readonly UpdateOptions updateOptions;

        public UpdateOptionsProvider(UpdateOptions updateOptions)
        {
            // A null options object is refused at construction, so no getter has to check it.
            if (updateOptions == null)
            {
                throw new System.ArgumentNullException("updateOptions");
            }

            this.updateOptions = updateOptions;
        }

        public string ClusterLocalScratchDirectory { get { return updateOptions.ClusterLocalScratchDirectory; } }
        public string PartialUncForWindowsLocalScratch { get { return updateOptions.PartialUncForWindowsLocalScratch; } }
        public IEnumerable<KeyValuePair<string, int>> ClusterMachineList { get { return updateOptions.ClusterMachineList; } }
        public string ClusterSharedDirectory { get { return updateOptions.ClusterSharedDirectory; } }
        public string ClusterType { get { return updateOptions.ClusterType; } }
        public string DesignPointUpdateQueue { get { return updateOptions.DesignPointUpdateQueue; } }
        public string LicenseStatsId { get { return updateOptions.LicenseStatsId; } }
        public bool IsDesignPointUpdateViaRsm { get { return updateOptions.IsDesignPointUpdateViaRsm; } }
        /// <summary>
        /// The core count and the two parallel flags below come straight from the project settings,
        /// with no component limits applied.
        /// </summary>
        public int MaxNumberOfCores { get { return updateOptions.MaxNumberOfCores; } }
        public bool SharedMemoryParallel { get { return updateOptions.SharedMemoryParallel; } }
        public bool Distributed { get { return updateOptions.Distributed; } }
        public string MasterMachineName { get { return updateOptions.MasterMachineName; } }
        public bool UseSshForLinux { get { return updateOptions.UseSshForLinux; } }
        public string RsmComputeServerMachineName { get { return updateOptions.RsmComputeServerMachineName; } }
        public string RsmQueueName { get { return updateOptions.RsmQueueName; } }
    }
}
