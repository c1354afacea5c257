namespace Melmedex.Addins.Infrastructure.Solving.Sec.InputPopulators
{
	using Melmedex.Core.DataModel.ProjectSystem;
	using Infrastructure.Solving.Interfaces;
  
  /// <summary>
  /// Implements a populator for inputs to SEC when the UADP is executing a component RSM.
  /// </summary>
  internal class ComponentRsmSecInputPopulator : ISecInputPopulator
  {
    /// <summary>
    /// True unless a subclass passes false through the protected constructor.
    /// </summary>
    private readonly bool writeParallelSettings = true;

    /// <summary>
    /// Initializes a new instance of the <see cref="ComponentRsmSecInputPopulator"/> class.
    /// </summary>
    internal ComponentRsmSecInputPopulator()
    {
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="ComponentRsmSecInputPopulator"/> class.
    /// </summary>
    /// <param name="writeParallelSettings">
    /// Indication whether parallel settings should be written or skipped.
    /// </param>
    protected ComponentRsmSecInputPopulator(bool writeParallelSettings)
    {
      this.writeParallelSettings = writeParallelSettings;
    }

    /// <summary>
    /// Populates SEC inputs for a component rsm UADP.
    /// </summary>
    /// <param name="uadpInformation">
    /// Provider of information for the UADP
    /// </param>
    /// <param name="componentInformation">
    /// Provider of information for the component
    /// </param>
    /// <param name="containerReference">
    /// The container reference being updated.
    /// </param>
    /// <param name="inputWriter">
    /// The input writer.
    /// </param>
    /// <param name="workingDirectory">
    /// The working directory.
    /// </param>
    /// <param name="containerLocked">
    /// Whether the container ( or its host project ) is locked.
    /// </param>
    /// <param name="writePartialInformation">
    /// Indication that data preparation should skip writing information that does not need to be rewritten.
    /// </param>
    public void PopulateInputFile(
      IUadpInformationProvider uadpInformation,
      IComponentInformationProvider componentInformation,
      DataContainerReference containerReference,
      AddinSecInputWriter inputWriter,
      string workingDirectory,
      bool containerLocked,
      bool writePartialInformation)
    {
      if (componentInformation == null)
      {
        throw new System.ArgumentNullException("componentInformation");
      }

      if (inputWriter == null)
      {
        throw new System.ArgumentNullException("inputWriter");
      }

      // ComponentRsmWithoutParallelSecInputPopulator turns this off, so the number of processes is
      // not written at all.
      if (this.writeParallelSettings)
      {
        WriteParallelSettings(componentInformation, inputWriter);
      }

      // Partial writes leave the previously written execution mode in place.
      if (!writePartialInformation)
      {
        inputWriter.WriteExecutionMode(componentInformation.ExecutionMode);
      }

      // Written on every call, including partial writes.
      inputWriter.WriteModifier("EnableRsmBootstrapping", "True");

      // componentInformation also serves as the parallel and license provider, so
      // IComponentInformationProvider must convert to both interfaces.
      WriteLicenseSettings(componentInformation, inputWriter);
    }

    internal static void WriteParallelSettings(IParallelInformationProvider parallelInformationProvider, AddinSecInputWriter inputWriter)
    {
      inputWriter.WriteNumberOfProcesses(parallelInformationProvider.NumberOfProcesses);
    }

    internal static void WriteLicenseSettings(ILicenseInformationProvider licenseInformationProvider, AddinSecInputWriter inputWriter)
    {
      // An empty or null ID writes nothing rather than an empty setting.
      if (!string.IsNullOrEmpty(licenseInformationProvider.LicenseStatsId))
      {
        inputWriter.WriteLicenseStatsId(licenseInformationProvider.LicenseStatsId);
      }
    }
  }
}
