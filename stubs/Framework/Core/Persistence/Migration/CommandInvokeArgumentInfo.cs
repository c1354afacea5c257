// Host stand-in: the arguments of one journal command call, for argument-value migration.
using System.Collections.Generic;

namespace Melmedex.Core.Persistence.Migration
{
    public class CommandInvokeArgumentInfo
    {
        public CommandInvokeArgumentInfo() { }
        public CommandInvokeArgumentInfo(string commandName, Melmedex.Core.Commands.ArgumentDictionary arguments, object commandSpec) { CommandName = commandName; ArgumentDictionary = arguments; CommanSpec = commandSpec; }
        public string CommandName { get; set; }
        public Melmedex.Core.Commands.ArgumentDictionary ArgumentDictionary { get; set; } = new Melmedex.Core.Commands.ArgumentDictionary();
        public object CommanSpec { get; set; }
        public bool SkipExecution { get; set; }
        public Dictionary<string, Melmedex.Core.DataSpecs.DataSpec> ArgumentSpecs { get; } = new Dictionary<string, Melmedex.Core.DataSpecs.DataSpec>();
        public Melmedex.Core.DataSpecs.DataSpec GetSpecForArgument(string memberPath) { Melmedex.Core.DataSpecs.DataSpec s; return ArgumentSpecs.TryGetValue(memberPath, out s) ? s : new Melmedex.Core.DataSpecs.DataSpec(memberPath, typeof(object)); }
    }
}
