// Host stand-in: event data carrying the context of the command that raised the event.
using Melmedex.Core.Commands;

namespace Melmedex.ProjectSchematic.Events
{
    public partial class CommandContextEventArgs : System.EventArgs
    {
        public CommandContextEventArgs(IFullContext context) { Context = context; }
        public IFullContext Context { get; private set; }
    }
}
