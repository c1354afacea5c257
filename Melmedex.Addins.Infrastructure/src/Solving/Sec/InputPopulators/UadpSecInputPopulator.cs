/*
 * Writes the input settings for an update of design points run through RSM into an
 * AddinSecInputWriter, in a fixed order. The RSM marker, parallel settings and licence settings
 * are always written, and one of the two local-scratch markers is always written. The other values
 * are written only when the information provider supplies them. Execution mode depends on both the
 * component information and the partial-information flag.
 */
namespace Melmedex.Addins.Infrastructure.Solving.Sec.InputPopulators
{
	using Melmedex.Core.DataModel.ProjectSystem;
	using Infrastructure.Solving.Interfaces;

  /// <summary>
  /// Writes the settings of an update of design points through RSM: parallel and distributed
  /// settings, the machines, the cluster directories, the RSM server and queue, and the licence
  /// statistics id.
  /// </summary>
  internal class UadpSecInputPopulator : ISecInputPopulator
  {
    internal UadpSecInputPopulator()
    {
    }

    /// <summary>
    /// Only uadpInformation and inputWriter must be non-null. componentInformation may be null, and
    /// it is then simply not consulted.
    /// </summary>
    public void PopulateInputFile(
      IUadpInformationProvider uadpInformation,
      IComponentInformationProvider componentInformation,
      DataContainerReference containerReference,
      AddinSecInputWriter inputWriter,
      string workingDirectory,
      bool containerLocked,
      bool writePartialInformation)
    {
      if (uadpInformation == null)
      {
        throw new System.ArgumentNullException("uadpInformation");
      }

      if (inputWriter == null)
      {
        throw new System.ArgumentNullException("inputWriter");
      }

      // This marker is written first and unconditionally, before any setting that depends on the
      // provider.
      inputWriter.WriteIsRunningUnderFwUpdateViaRsm();
      ComponentRsmSecInputPopulator.WriteParallelSettings(uadpInformation, inputWriter);

      // Distributed and shared-memory parallel are checked independently, so both can be written
      // for one run.
      if (uadpInformation.Distributed)
      {
        inputWriter.WriteDistributedOn();
      }

      if (uadpInformation.SharedMemoryParallel)
      {
        inputWriter.WriteSharedMemoryParallelOn();
      }

      // A null machine list writes nothing, while an empty one is still passed to the writer.
      if (uadpInformation.MachineList != null)
      {
        inputWriter.WriteMachineList(uadpInformation.MachineList);
      }

      if (!string.IsNullOrEmpty(uadpInformation.ClusterType))
      {
        inputWriter.WriteBatchQueueType(uadpInformation.ClusterType);
      }

      // A shared cluster directory writes the running-on-cluster marker first and then the
      // directory itself.
      if (!string.IsNullOrEmpty(uadpInformation.ClusterSharedDirectory))
      {
        inputWriter.WriteRunningOnCluster();
        inputWriter.WriteClusterSharedDirectory(uadpInformation.ClusterSharedDirectory);
      }

      // Exactly one scratch marker is written. With no local scratch directory, the partial UNC
      // and the ssh/rsh choice below are skipped entirely.
      if (string.IsNullOrEmpty(uadpInformation.ClusterLocalScratchDirectory))
      {
        inputWriter.WriteNotUsingLocalScratchWithSkipIfDefined();
      }
      else
      {
        inputWriter.WriteUsingLocalScratchWithSkipIfDefined();
        inputWriter.WriteClusterLocalScratchDirectory(uadpInformation.ClusterLocalScratchDirectory);
        if (!string.IsNullOrEmpty(uadpInformation.PartialUncForWindowsLocalScratch))
        {
          inputWriter.WriteClusterLocalScratchWindowsPartialUnc(uadpInformation.PartialUncForWindowsLocalScratch);
        }

        // Exactly one of the two methods for creating local scratch is written, chosen by
        // UseSshForLinux.
        if (uadpInformation.UseSshForLinux)
        {
          inputWriter.WriteUseSshToCreateLocalScratch();
        }
        else
        {
          inputWriter.WriteUseRshToCreateLocalScratch();
        }
      }

      if (!string.IsNullOrEmpty(uadpInformation.RsmComputeServerMachineName))
      {
        inputWriter.WriteRsmComputeServerMachineName(uadpInformation.RsmComputeServerMachineName);
      }

      if (!string.IsNullOrEmpty(uadpInformation.RsmQueueName))
      {
        inputWriter.WriteRsmQueueName(uadpInformation.RsmQueueName);
      }

      // Execution mode is left out when only partial information is requested, or when there is no
      // component information.
      if (!writePartialInformation && componentInformation != null)
      {
        inputWriter.WriteExecutionMode(componentInformation.ExecutionMode);
      }

      // Licence settings are written last, after every other setting.
      ComponentRsmSecInputPopulator.WriteLicenseSettings(uadpInformation, inputWriter);
    }
  }
}
