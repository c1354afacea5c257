// Host stand-in: members part 005 calls.
using System;
using System.Linq;
using System.Reflection;
using Melmedex.Core.DataModel.ProjectSystem;

namespace Melmedex.Core.Commands
{
    public partial class ExecutionContext
    {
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
