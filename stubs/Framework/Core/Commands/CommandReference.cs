// Host stand-in: a reference to a command or query object to invoke.
using System;

namespace Melmedex.Core.Commands
{
    public class CommandReference
    {
        public CommandReference(object command) { Command = command; }
        public object Command { get; private set; }
    }
}
