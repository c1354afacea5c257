namespace Melmedex.Addins.Infrastructure.Providers.Objects.Interfaces
{
    /// <summary>
    /// Specifies provider for solve settings used for the RSM design point update methods.
    /// </summary>
    /// <remarks>
    /// <para>This interface is used by all addins, however the Updater implementations are owned by each team.</para>
    /// <para>Corresponds to method IComponent.GetComponentSettingsForRsmDpUpdate().</para>
    /// </remarks>
    public interface IComponentSettingsForRsmDpUpdateProvider
    {
        /// <summary>
        /// Gets the upper limit on the number of cores usable in a Local Parallel solve.
        /// </summary>
        int LimitOnNumberOfCores { get; }

        /// <summary>
        /// Gets whether updates must be run using serial execution mode.
        /// </summary>
        bool SerialOnly { get; }

        /// <summary>
        /// Gets whether updates are subject to an upper limit on the number of cores usable in a Local Parallel solve.
        /// </summary>
        bool UseLimitOnNumberOfCores { get; }

        /// <summary>
        /// Gets whether updates must be run using parallel solution pattern where multiple instances of solvers are run
        /// on one host machine.
        /// </summary>
        bool SharedMemoryParallel { get; }
    }
}
