// Host stand-in: asks for scripting wrappers of a command.
using System;

namespace Melmedex.Core.Commands
{
    [AttributeUsage(AttributeTargets.Class)]
    public class CreateAutomationWrappersAttribute : Attribute { }
}
