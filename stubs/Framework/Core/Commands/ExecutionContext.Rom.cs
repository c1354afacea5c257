// Host stand-in: members part 004 calls.
using System;

namespace Melmedex.Core.Commands
{
    public partial class ExecutionContext
    {
        public event EventHandler<CommandCancellationStatusChangedEventArgs> CommandCancellationStatusChanged;
    }
}
