namespace Melmedex.Addins.Infrastructure.Solving.Sec.InputPopulators
{
  using Melmedex.Addins.Infrastructure.Providers.Objects.Interfaces;
	using Melmedex.JobManager.Data;

	using Infrastructure.Solving.Interfaces;

  /// <summary>
  /// A factory for creating SEC input populators.
  /// </summary>
  internal static class SecInputPopulatorFactory
  {
		/// <summary>
		/// Creates an <see cref="ISecInputPopulator"/>.
		/// </summary>
		/// <param name="uadpInformationProvider">The UADP information provider.</param>
		/// <param name="runMode">The job run mode.</param>
		/// <returns><see cref="ISecInputPopulator"/></returns>
      internal static ISecInputPopulator CreateInputPopulator(IUadpInformationProvider uadpInformationProvider, JobRunMode runMode)
      {
          // Only JobRunMode.ComponentRsm counts as component RSM; every other mode takes the UADP
          // path.
          return CreateInputPopulator(uadpInformationProvider, runMode == JobRunMode.ComponentRsm);
      }

    /// <summary>
    /// Creates an <see cref="ISecInputPopulator"/>.
    /// </summary>
    /// <param name="uadpInformationProvider">The UADP information provider.</param>
    /// <param name="componentRsm">Whether the job is a component based RSM type.</param>
    /// <returns><see cref="ISecInputPopulator"/></returns>
    internal static ISecInputPopulator CreateInputPopulator(IUadpInformationProvider uadpInformationProvider, bool componentRsm)
    {
        // This path never skips parallel settings.
        return CreateInputPopulator(uadpInformationProvider.IsRsmUadpUpdate, componentRsm, false);
    }

    /// <summary>
    /// Creates an <see cref="ISecInputPopulator"/>.
    /// </summary>
    /// <param name="updateOptionsProvider">The <see cref="IUpdateOptionsProvider"/> that provides information about the UADP.</param>
    /// <param name="componentRsm">Whether the job is a component based RSM type.</param>
    /// <returns><see cref="ISecInputPopulator"/></returns>
    internal static ISecInputPopulator CreateInputPopulator(
        IUpdateOptionsProvider updateOptionsProvider,
        bool componentRsm)
    {
        return CreateInputPopulator(updateOptionsProvider.IsDesignPointUpdateViaRsm, componentRsm, false);
    }

    /// <summary>
    /// Creates an <see cref="ISecInputPopulator"/>.
    /// </summary>
    /// <param name="updateOptionsProvider">The <see cref="IUpdateOptionsProvider"/> that provides information about the UADP.</param>
    /// <param name="componentRsm">Whether the job is a component based RSM type.</param>
    /// <param name="skipWritingOfParallelSettingsDuringComponentRsm">Whether to skip writing of parallel settings during a component RSM.</param>
    /// <returns><see cref="ISecInputPopulator"/></returns>
	  internal static ISecInputPopulator CreateInputPopulator(
        IUpdateOptionsProvider updateOptionsProvider,
        bool componentRsm,
        bool skipWritingOfParallelSettingsDuringComponentRsm)
    {
        return CreateInputPopulator(updateOptionsProvider.IsDesignPointUpdateViaRsm, componentRsm, skipWritingOfParallelSettingsDuringComponentRsm);
    }

        /// <summary>
        /// Creates an <see cref="ISecInputPopulator"/>.
        /// </summary>
        /// <param name="runMode">The job run mode.</param>
        /// <returns><see cref="ISecInputPopulator"/></returns>
        internal static ISecInputPopulator CreateInputPopulatorWithoutUadpInformation(JobRunMode runMode)
        {
            return CreateInputPopulatorWithoutUadpInformation(runMode == JobRunMode.ComponentRsm);
        }

        /// <summary>
        /// Creates an <see cref="ISecInputPopulator"/>.
        /// </summary>
        /// <param name="componentRsm">Whether the job is a component based RSM type.</param>
        /// <returns><see cref="ISecInputPopulator"/></returns>
        internal static ISecInputPopulator CreateInputPopulatorWithoutUadpInformation(bool componentRsm)
        {
            // The RSM UADP flag is always false here, so the result is either a component
            // populator or the no-op one, never UadpSecInputPopulator.
            return CreateInputPopulator(false, componentRsm, false);
        }

    /// <summary>
    /// Component RSM takes precedence over the RSM UADP flag, and the skip flag matters only for
    /// component RSM. For example, (true, true, false) gives ComponentRsmSecInputPopulator, (true,
    /// false, false) gives UadpSecInputPopulator, and (false, false, any) gives
    /// NoOpSecInputPopulator.
    /// </summary>
    internal static ISecInputPopulator CreateInputPopulator(bool rsmUadp, bool componentRsm, bool skipWritingOfParallelSettingsDuringComponentRsm)
    {
        if (componentRsm)
        {
          if (!skipWritingOfParallelSettingsDuringComponentRsm)
          {
              return new ComponentRsmSecInputPopulator();
          }

          return new ComponentRsmWithoutParallelSecInputPopulator();
        }

        if (rsmUadp)
        {
            return new UadpSecInputPopulator();
        }
 
        return new NoOpSecInputPopulator();
    }
  }
}
