/*
 * Wraps the project's update options and passes every value through unchanged except the three
 * parallel settings, which the component's RSM design point update settings decide. SerialOnly
 * outranks the rest: it forces one core and turns off both shared memory and distributed solving.
 * Otherwise shared memory comes from the component, and distributed stays as the project has it
 * only when the component does not ask for shared memory. The core count is the smaller of the
 * project's count and the component's limit.
 */
using System.Collections.Generic;
using Melmedex.Addins.Infrastructure.Providers.Objects.Interfaces;

namespace Melmedex.Addins.Infrastructure.Providers.Objects
{
    /// <summary>
    /// The update options with the parallel settings a component sets for design point updates
    /// through RSM in place of the project's: serial only, shared memory, and a limit on the cores.
    /// </summary>
    public class ComponentOverriddenUpdateOptionsProvider : IUpdateOptionsProvider
    {
        private readonly IUpdateOptionsProvider updateOptions;
        private readonly IComponentSettingsForRsmDpUpdateProvider componentSettings;

        /// <summary>
        /// Both dependencies are checked here so that no getter has to check them.
        /// </summary>
        public ComponentOverriddenUpdateOptionsProvider(IUpdateOptionsProvider updateOptions, IComponentSettingsForRsmDpUpdateProvider componentSettings)
        {
            if (updateOptions == null)
            {
                throw new System.ArgumentNullException("updateOptions");
            }

            if (componentSettings == null)
            {
                throw new System.ArgumentNullException("componentSettings");
            }

            this.updateOptions = updateOptions;
            this.componentSettings = componentSettings;
        }

        public string ClusterLocalScratchDirectory { get { return updateOptions.ClusterLocalScratchDirectory; } }
        public string PartialUncForWindowsLocalScratch { get { return updateOptions.PartialUncForWindowsLocalScratch; } }
        public IEnumerable<KeyValuePair<string, int>> ClusterMachineList { get { return updateOptions.ClusterMachineList; } }
        public string ClusterSharedDirectory { get { return updateOptions.ClusterSharedDirectory; } }
        public string ClusterType { get { return updateOptions.ClusterType; } }
        public string DesignPointUpdateQueue { get { return updateOptions.DesignPointUpdateQueue; } }
        public string LicenseStatsId { get { return updateOptions.LicenseStatsId; } }
        public bool IsDesignPointUpdateViaRsm { get { return updateOptions.IsDesignPointUpdateViaRsm; } }
        public string MasterMachineName { get { return updateOptions.MasterMachineName; } }
        public bool UseSshForLinux { get { return updateOptions.UseSshForLinux; } }
        public string RsmComputeServerMachineName { get { return updateOptions.RsmComputeServerMachineName; } }
        public string RsmQueueName { get { return updateOptions.RsmQueueName; } }

        /// <summary>
        /// One core when serial only; the component's limit when it sets one below the project's.
        /// </summary>
        public int MaxNumberOfCores
        {
            get
            {
                if (componentSettings.SerialOnly)
                {
                    return 1;
                }

                // The limit can only lower the count. With 8 project cores, a limit of 4 gives 4,
                // while a limit of 12 fails the comparison and the project's 8 stays.
                if (componentSettings.UseLimitOnNumberOfCores && componentSettings.LimitOnNumberOfCores < updateOptions.MaxNumberOfCores)
                {
                    return componentSettings.LimitOnNumberOfCores;
                }

                return updateOptions.MaxNumberOfCores;
            }
        }

        public bool SharedMemoryParallel
        {
            // The project's own SharedMemoryParallel value is not read here; the component alone
            // decides it.
            get { return !componentSettings.SerialOnly && componentSettings.SharedMemoryParallel; }
        }

        public bool Distributed
        {
            // Shared memory and distributed are never both true: with SerialOnly false and
            // SharedMemoryParallel true this is false, even when the project asks for distributed.
            get { return !componentSettings.SerialOnly && !componentSettings.SharedMemoryParallel && updateOptions.Distributed; }
        }
    }
}
