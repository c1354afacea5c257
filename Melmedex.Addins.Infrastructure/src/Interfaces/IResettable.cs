namespace Melmedex.Addins.Infrastructure.Interfaces
{
    /// <summary>
    /// Provides a common interface to trigger a reset on a
    /// solver operation.
    /// </summary>
    public interface IResettable
    {
        /// <summary>
        /// Resets the object to the original state.
        /// </summary>
        void Reset();
    }
}
