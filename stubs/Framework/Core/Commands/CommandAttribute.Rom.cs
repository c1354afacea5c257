// Host stand-in: members part 004 calls.
using System;
using System.Reflection;

namespace Melmedex.Core.Commands
{
    public partial class CommandAttribute
    {
        /// <summary>The name a command class is registered under.</summary>
        public static string GetCommandName(Type type)
        {
            var attribute = type.GetCustomAttribute<CommandAttribute>(false);
            return attribute == null || string.IsNullOrEmpty(attribute.Name) ? type.Name : attribute.Name;
        }
    }
}
