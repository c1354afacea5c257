// Host stand-in: a reference to a command or query class, handed to callers that invoke it later.
using System;

namespace Melmedex.Core.Commands
{
    public partial class CommandReference
    {
        public CommandReference(Type commandType) { CommandType = commandType; }
        public Type CommandType { get; private set; }
        public override string ToString() { return CommandType.Name; }
    }
}
