using Melmedex.Addins.Infrastructure.Solving.Progress.Interfaces;

namespace Melmedex.Addins.Infrastructure.Solving.Progress
{
    /// <summary>
    /// Used when you dont want SEC to attempt a direct connection to a remote engine's SEC port to retrieve progress.
    /// </summary>
    public class NoOpDirectProgressConnectionCallback : IDirectProgressConnectionCallback
    {
        /// <summary>
        /// The internal constructor means only this assembly can create the no-op callback.
        /// </summary>
        internal NoOpDirectProgressConnectionCallback()
        {
        }

        /// <summary>
        /// Does nothing. Intentionally doesn't throw an exception as callers are not expected to check before calling.
        /// </summary>
        /// <param name="remoteHost">Name of the remote host on which the remote engine is running.</param>
        public void Connect(string remoteHost)
        {
            // Do nothing.
        }
    }
}
