// Host stand-in: members part 004 calls.
namespace Melmedex.Core.Commands
{
    public partial interface IProtectedContext
    {
        void SetCommandCancellationStatus(CommandCancellationStatus status);
    }

    public partial class ExecutionContext
    {
        public void SetCommandCancellationStatus(CommandCancellationStatus status)
        {
            CancellationStatus = status;
            var handler = CommandCancellationStatusChanged;
            if (handler != null) handler(this, new CommandCancellationStatusChangedEventArgs(this, status));
        }
    }
}
