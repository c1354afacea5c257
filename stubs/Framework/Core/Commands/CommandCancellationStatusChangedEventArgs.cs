// Host stand-in: the arguments of a context's cancellation-status change.
using System;

namespace Melmedex.Core.Commands
{
    public partial class CommandCancellationStatusChangedEventArgs : EventArgs
    {
        public CommandCancellationStatusChangedEventArgs(CommandCancellationStatus status) { Status = status; }
        public CommandCancellationStatus Status { get; private set; }
    }
}
