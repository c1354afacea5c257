// Host stand-in: event data when the user asks a running command to stop.
namespace Melmedex.Core.Commands
{
    public partial class CommandCancellationStatusChangedEventArgs : System.EventArgs
    {
        public CommandCancellationStatusChangedEventArgs(CommandCancellationStatus status) { Status = status; }
        public CommandCancellationStatus Status { get; private set; }
    }
}
