namespace Melmedex.Addins.Infrastructure.Solving.Sec.InputPopulators
{
	using Melmedex.Core.DataModel.ProjectSystem;
  using Infrastructure.Solving.Interfaces;

  /// <summary>
  /// Empty SEC input populator ( NoOp ), suitable for when SEC inputs are not needed and should not be populated.
  /// </summary>
  internal class NoOpSecInputPopulator : ISecInputPopulator
  {
    #region Implementation of ISecInputPopulator

    /// <summary>
    ///  no-op.
    /// </summary>
    /// <param name="uadpInformation">
    ///  Provider of information for the UADP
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
    /// <param name="writePartialInformation">Indication that data preparation should skip writing information that does not need to be rewritten.</param>
    public void PopulateInputFile(
      IUadpInformationProvider uadpInformation,
      IComponentInformationProvider componentInformation,
      DataContainerReference containerReference,
      AddinSecInputWriter inputWriter,
      string workingDirectory,
      bool containerLocked,
      bool writePartialInformation)
    {
    }
    #endregion
  }
}
