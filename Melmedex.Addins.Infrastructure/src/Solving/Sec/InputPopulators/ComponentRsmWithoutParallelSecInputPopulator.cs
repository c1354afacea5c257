namespace Melmedex.Addins.Infrastructure.Solving.Sec.InputPopulators
{
	using Infrastructure.Solving.Interfaces;
  /// <summary>
  /// Implements a population for SEC inputs for component RSM UADP's,
  /// with the ability to skip writing out parallel-related information.
  /// </summary>
  internal class ComponentRsmWithoutParallelSecInputPopulator : ComponentRsmSecInputPopulator
  {
    /// <summary>
    /// Initializes a new instance of the <see cref="ComponentRsmWithoutParallelSecInputPopulator"/> class.
    /// </summary>
    public ComponentRsmWithoutParallelSecInputPopulator() : base(false)
    {
    }
  }
}
