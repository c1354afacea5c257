// Host stand-in: event data when the user asks a running command to stop.
namespace Melmedex.Core.Commands
{
    public partial class CommandCancellationStatusChangedEventArgs : System.EventArgs
    {
        public CommandCancellationStatusChangedEventArgs(IFullContext context, CommandCancellationStatus status) { Context = context; Status = status; }
        public IFullContext Context { get; private set; }
        public CommandCancellationStatus Status { get; private set; }
    }
}
