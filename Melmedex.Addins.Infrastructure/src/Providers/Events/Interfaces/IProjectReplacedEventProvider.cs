using System;
using Melmedex.Addins.Infrastructure.Events;

namespace Melmedex.Addins.Infrastructure.Providers.Events.Interfaces
{
    /// <summary>
    /// Represents a project replacement event provider.
    /// </summary>
    internal interface IProjectReplacedEventProvider : IDisposable
    {
        /// <summary>
        /// Raised when the project has been replaced.
        /// </summary>
        event EventHandler<FrameworkEventArgs> ProjectReplaced;
    }
}
