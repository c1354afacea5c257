using System.Collections.Generic;

namespace Melmedex.Addins.Infrastructure.Providers.Objects.Interfaces
{
    /// <summary>
    /// Specifies provider for Update Option settings.
    /// </summary>
    /// <remarks>
    /// <para>
    ///  This interface is used by all addins, however the evaluations of information encapsulated in these
    ///  objects will be owned and manipulated by each individual team.
    /// </para>
    /// <para>
    ///  Corresponds to method IComponent.GetUpdateOptions().
    /// </para>
    /// </remarks>
    public interface IUpdateOptionsProvider
    {
        /// <summary>
        /// Gets the cluster local scratch directory.
        /// </summary>
        string ClusterLocalScratchDirectory { get; }

        /// <summary>
        /// Gets the correct unc for windows local scratch. In case user has specified relative path
        /// e.g. \localscratch then the method will return \\localmachine\localscratch.
        /// </summary>
        string PartialUncForWindowsLocalScratch { get; }

        /// <summary>
        /// Gets the cluster machines with MaximumNumberOfProcessors.
        /// </summary>
        IEnumerable<KeyValuePair<string,int>> ClusterMachineList { get; }

        /// <summary>
        /// Gets the cluster shared directory.
        /// </summary>
        string ClusterSharedDirectory { get; }

        /// <summary>
        /// Gets the cluster type.
        /// </summary>
        string ClusterType { get; }

        /// <summary>
        /// Gets the design point update queue.
        /// </summary>
        string DesignPointUpdateQueue { get; }

        /// <summary>
        /// Gets the license stats id.
        /// </summary>
        string LicenseStatsId { get; }

        /// <summary>
        ///  Gets whether there are DPs to be updated via RSM.
        /// </summary>
        bool IsDesignPointUpdateViaRsm { get; }

        /// <summary>
        /// Gets the MaximumNumberOfProcessors regardless of machines.
        /// </summary>
        int MaxNumberOfCores { get; }
        
        /// <summary>
        /// Gets a value that indicates whether this update will run in parallel
        /// on one host machine, or distributed across multiple machines.
        /// </summary>
        bool SharedMemoryParallel { get; }

        /// <summary>
        /// Gets a value that indicates whether this update will run distributed on
        /// across multiple machines.
        /// </summary>
        bool Distributed { get; }

        /// <summary>
        /// Gets the machine on which cluster initialization will occur — typically the machine on which the manager
        /// component is running.  Valid only for distributed updates.
        /// </summary>
        string MasterMachineName { get; }
        /// <summary>
        /// Gets whether the remote linux machine should use SSH instead
        /// of the RSM proxy interface.
        /// </summary>
        bool UseSshForLinux { get; }


        /// <summary>
        /// Machine name of the RSM compute server used for remote submission.
        /// </summary>
        string RsmComputeServerMachineName { get; }
        /// <summary>
        /// Name of the RSM queue jobs are submitted to; DesignPointUpdateQueue is a separate
        /// setting.
        /// </summary>
        string RsmQueueName { get; }
    }
}
