// Host stand-in: members part 005 calls.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Melmedex.Core.DataModel.ProjectSystem;

namespace Melmedex.Core.Commands
{
    public partial interface IQueryContext
    {
        CommandAsyncResult InvokeWithValidArgs(string name, ArgumentDictionary arguments);
    }

    public partial class ExecutionContext
    {
        public bool AllowDataWrite { get { return true; } }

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

        public void InvokeMethodAndWait(DataContainerReference container, string methodName, ArgumentDictionary arguments)
        {
            string containerType = Project.GetContainerType(container);
            var type = CommandManager.CommandNames.Select(CommandManager.Find).Distinct().FirstOrDefault(t => t.GetCustomAttributes<DataContainerMethodForJournalingAttribute>()
                .Any(a => a.ContainerType == containerType && a.MethodName == methodName));
            if (type == null) throw new InvalidOperationException(containerType + " has no method " + methodName);
            var command = Activator.CreateInstance(type, true);
            var args = arguments ?? new ArgumentDictionary();
            args["Container"] = container;
            foreach (var pair in args)
            {
                var member = Melmedex.Core.DataModel.DataObjects.DataObject.FindMember(type, pair.Key);
                if (member != null) CommandManager.SetValue(member, command, ValueConverter.Convert(pair.Value, CommandManager.MemberType(member)));
            }
            InvokeAsync(command).Wait();
        }
    }
}
