// Host stand-in: one command call of an old journal, as the script migration handlers see and rewrite it.
using System.Collections.Generic;

namespace Melmedex.Core.Persistence.Migration
{
    public class CommandInvokeInfo
    {
        public string CommandName { get; set; }
        public string BoundMemberName { get; set; }
        public object BoundToObjectReference { get; set; }
        public List<object> PositionalArguments { get; set; } = new List<object>();
        public Dictionary<string, object> NamedArguments { get; set; } = new Dictionary<string, object>();
    }
}
