// Host stand-in: the failure of a command given a wrong argument.
using System;

namespace Melmedex.Core.Commands
{
    [Serializable]
    public partial class CommandArgumentException : CommandFailedException
    {
        public CommandArgumentException(string message) : base(message) { }
    }
}
