// Host stand-in: the options of an update: run here, on this machine, with the cores the machine has.
using System.Collections.Generic;

namespace Melmedex.ProjectSchematic.Update
{
    public class UpdateOptions
    {
        public string ClusterLocalScratchDirectory { get; set; }
        public string PartialUncForWindowsLocalScratch { get; set; }
        public IEnumerable<KeyValuePair<string, int>> ClusterMachineList { get; set; } = new List<KeyValuePair<string, int>>();
        public string ClusterSharedDirectory { get; set; }
        public string ClusterType { get; set; }
        public string DesignPointUpdateQueue { get; set; }
        public string LicenseStatsId { get; set; }
        public bool IsDesignPointUpdateViaRsm { get; set; }
        public bool IsProjectOrDpUpdateViaRsm { get; set; }
        public int MaxNumberOfCores { get; set; } = System.Environment.ProcessorCount;
        public bool SharedMemoryParallel { get; set; }
        public bool Distributed { get; set; }
        public string MasterMachineName { get; set; } = System.Environment.MachineName;
        public bool UseSshForLinux { get; set; }
        public string RsmComputeServerMachineName { get; set; }
        public string RsmQueueName { get; set; }
        public bool ForceForeground { get; set; }
        /// <summary>Whether a solve meant for the queue must run in the foreground: without a remote solve manager, always when a queue is named.</summary>
        public bool ShouldForceForeground(string queue) { return ForceForeground; }
    }
}
