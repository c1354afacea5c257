// Host stand-in: a reference to a command or query (an object, or a class invoked later by its registered name).
using System;

namespace Melmedex.Core.Commands
{
    public class CommandReference
    {
        public CommandReference(object command) { Command = command; CommandType = command as Type; }
        public CommandReference(Type commandType) { CommandType = commandType; }
        public object Command { get; private set; }
        public Type CommandType { get; private set; }
    }
}
