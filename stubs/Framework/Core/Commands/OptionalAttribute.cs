// Host stand-in: marks a command parameter as optional.
using System;

namespace Melmedex.Core.Commands
{
    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Property)]
    public class OptionalAttribute : Attribute { }
}
