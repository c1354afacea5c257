namespace Melmedex.Addins.Infrastructure.Providers.Objects.Interfaces
{
    /// <summary>
    /// Represents an provider that can be used to wait for a command to complete.
    /// </summary>
    public interface ICommandAsyncResultProvider
    {
        /// <summary>
        /// Waits for the asynchronous command to complete.
        /// </summary>
        void Wait();

        /// <summary>
        /// Blocks the current thread until the current <see cref="T:System.Threading.WaitHandle" /> receives a signal or
        /// the time-out interval elapses.
        /// </summary>
        /// <param name="millisecondsTimeout">A number that represents the time in milliseconds.</param>
        /// <param name="exitContext">
        /// true to exit the synchronization domain for the context (if in a synchronized context)
        /// before waiting; otherwise, false.
        /// </param>
        /// <returns>True if signaled, otherwise false.</returns>
        bool Wait( int millisecondsTimeout, bool exitContext );
    }
}
