/*
 * Parallel and license settings for UADP: RSM and distribution flags, a machine list as string
 * pairs, cluster shared and local scratch directories, a partial UNC path, cluster type,
 * shared-memory and SSH options, the master machine, and the RSM compute server and queue names.
 * NewInstanceWithChangedUpdateOptions returns an IUadpInformationProvider built for a given
 * IUpdateOptionsProvider.
 */
#region

using System.Collections.Generic;
using Melmedex.Addins.Infrastructure.Providers.Objects.Interfaces;

#endregion

namespace Melmedex.Addins.Infrastructure.Solving.Interfaces
{
    public interface IUadpInformationProvider : IParallelInformationProvider, ILicenseInformationProvider
    {
        bool IsRsmUadpUpdate { get; }
        bool Distributed { get; }

        IEnumerable<KeyValuePair<string, string>> MachineList { get; }

        string ClusterSharedDirectory { get; }
        string ClusterLocalScratchDirectory { get; }
        string PartialUncForWindowsLocalScratch { get; }

        string ClusterType { get; }

        bool ReuseSharedClusterDirectory { get; }
        bool SharedMemoryParallel { get; }
        string MasterMachineName { get; }
        bool UseSshForLinux { get; }

        string RsmComputeServerMachineName { get; }
        string RsmQueueName { get; }

        IUadpInformationProvider NewInstanceWithChangedUpdateOptions(IUpdateOptionsProvider updateOptions);
    }
}
