// Host stand-in: refers to a command or query class, to be invoked later by its registered name.
using System;

namespace Melmedex.Core.Commands
{
    public class CommandReference
    {
        public CommandReference(Type commandType) { CommandType = commandType; }
        public Type CommandType { get; private set; }
    }
}
