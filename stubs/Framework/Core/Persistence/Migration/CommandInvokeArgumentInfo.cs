// Host stand-in: the arguments of one journal command call, for argument-value migration.
using System.Collections.Generic;

namespace Melmedex.Core.Persistence.Migration
{
    public class CommandInvokeArgumentInfo
    {
        public string CommandName { get; set; }
        public Melmedex.Core.Commands.ArgumentDictionary ArgumentDictionary { get; set; } = new Melmedex.Core.Commands.ArgumentDictionary();
        public object CommanSpec { get; set; }
        public bool SkipExecution { get; set; }
        public Dictionary<string, DataSpec> ArgumentSpecs { get; } = new Dictionary<string, DataSpec>();
        public DataSpec GetSpecForArgument(string memberPath) { DataSpec s; return ArgumentSpecs.TryGetValue(memberPath, out s) ? s : new DataSpec(); }
    }
}
