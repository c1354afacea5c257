// Host stand-in: the arguments of a context's cancellation-status change (the user asks a running command to stop).
using System;

namespace Melmedex.Core.Commands
{
    public partial class CommandCancellationStatusChangedEventArgs : EventArgs
    {
        public CommandCancellationStatusChangedEventArgs(CommandCancellationStatus status) { Status = status; }
        public CommandCancellationStatusChangedEventArgs(IFullContext context, CommandCancellationStatus status) { Context = context; Status = status; }
        public IFullContext Context { get; private set; }
        public CommandCancellationStatus Status { get; private set; }
    }
}
