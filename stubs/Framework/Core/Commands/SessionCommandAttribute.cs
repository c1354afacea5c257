// Host stand-in: marks a command that runs outside the project (not journaled); registered like any command under its CommandName.
using System;

namespace Melmedex.Core.Commands
{
    [AttributeUsage(AttributeTargets.Class)]
    public class SessionCommandAttribute : CommandAttribute
    {
        public string CommandName { get { return Name; } set { Name = value; } }
    }
}
