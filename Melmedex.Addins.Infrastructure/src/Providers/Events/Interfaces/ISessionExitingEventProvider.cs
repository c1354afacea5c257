using System;
using Melmedex.Addins.Infrastructure.Events;

namespace Melmedex.Addins.Infrastructure.Providers.Events.Interfaces
{
    /// <summary>
    /// Represents a session exiting event provider.
    /// </summary>
    internal interface ISessionExitingEventProvider : IDisposable
    {
        /// <summary>
        /// Raised when the session is exiting.
        /// </summary>
        event EventHandler<FrameworkEventArgs> SessionExiting;
    }
}
