// Host stand-in: members part 004 calls.
using System;

namespace Melmedex.Core.Commands
{
    public partial interface IFullContext : IWriteLockContainer
    {
        event EventHandler<CommandCancellationStatusChangedEventArgs> CommandCancellationStatusChanged;
    }
}
