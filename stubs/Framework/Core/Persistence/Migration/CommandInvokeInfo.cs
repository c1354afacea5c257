// Host stand-in: one command call of an old journal, as the script migration handlers see and rewrite it.
using System.Collections.Generic;

namespace Melmedex.Core.Persistence.Migration
{
    public class CommandInvokeInfo
    {
        public CommandInvokeInfo() { }
        public CommandInvokeInfo(string commandName, IList<object> positionalArguments, IDictionary<string, object> namedArguments, object boundToObjectReference)
        {
            CommandName = commandName; PositionalArguments = positionalArguments ?? new List<object>(); NamedArguments = namedArguments ?? new Dictionary<string, object>(); BoundToObjectReference = boundToObjectReference;
        }
        public string CommandName { get; set; }
        public string BoundMemberName { get; set; }
        public object BoundToObjectReference { get; set; }
        public IList<object> PositionalArguments { get; set; } = new List<object>();
        public IDictionary<string, object> NamedArguments { get; set; } = new Dictionary<string, object>();
    }
}
