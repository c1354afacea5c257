// Host stand-in: helpers on contexts part 002 calls.
using System;
using System.Collections.Generic;
using System.Linq;
using Melmedex.Core.DataModel;

namespace Melmedex.Core.Commands
{
    public static class ContextExtensions
    {
        /// <summary>Runs a method of a data entity: the command its class binds to that method name, with Entity set to it.</summary>
        public static void InvokeMethodAndWait(this IQueryContext context, DataReference entity, string methodName, ArgumentDictionary arguments)
        {
            object bound = context.Project.Bind(entity);
            var binding = bound.GetType().GetCustomAttributes(typeof(DataEntityMethodAttribute), true).Cast<DataEntityMethodAttribute>().FirstOrDefault(a => a.MethodName == methodName);
            if (binding == null) throw new InvalidOperationException(entity + " has no method " + methodName + ".");
            object command = Activator.CreateInstance(binding.CommandType);
            var all = new Dictionary<string, object>(arguments ?? new ArgumentDictionary());
            all["Entity"] = entity;
            foreach (var member in CommandManager.GetParameters(binding.CommandType))
            {
                object value;
                if (all.TryGetValue(member.Name, out value)) CommandManager.SetValue(member, command, ValueConverter.Convert(value, CommandManager.MemberType(member)));
            }
            context.InvokeAsync(command).Wait();
        }
    }
}
