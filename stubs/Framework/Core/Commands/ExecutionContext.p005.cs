// Host stand-in: members part 005 calls.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Melmedex.Core.Commands
{
    public partial interface IQueryContext
    {
        CommandAsyncResult InvokeWithValidArgs(string name, ArgumentDictionary arguments);
    }

    public partial class ExecutionContext
    {
        /// <summary>Invokes the named command with those arguments that are its parameters; a command
        /// no loaded add-in registered (another product's) is skipped.</summary>
        public CommandAsyncResult InvokeWithValidArgs(string name, ArgumentDictionary arguments)
        {
            var type = CommandManager.Find(name);
            if (type == null) return new CommandAsyncResult(null, null);
            var names = new HashSet<string>(CommandManager.GetParameters(type).Select(m => m.Name), StringComparer.OrdinalIgnoreCase);
            var valid = new ArgumentDictionary();
            foreach (var pair in arguments) if (names.Contains(pair.Key)) valid[pair.Key] = pair.Value;
            return InvokeAsync(name, valid);
        }
    }
}
