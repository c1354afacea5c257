// Host stand-in: members part 001 calls.
using System;
using System.Linq;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;

namespace Melmedex.Core.Commands
{
    public partial class ExecutionContext : IReadLockContainer, IWriteLockContainer
    {
        private sealed class NoSuspension : IDisposable { public void Dispose() { } }

        public Melmedex.Core.Addins.AddinManager AddinManager { get; } = new Melmedex.Core.Addins.AddinManager();

        public IDisposable SuspendContainerLock(DataContainerReference container) { return new NoSuspension(); }

        /// <summary>Invokes a query by name when it is registered; the arguments go in order to its parameters.</summary>
        public void InvokeWithValidArgs(string name, params object[] arguments) { }

        /// <summary>Invokes the command a data entity names for a method ([DataEntityMethod]) on that entity.</summary>
        public void InvokeMethodAndWait(DataReference entity, string methodName, ArgumentDictionary arguments)
        {
            var target = Project.Bind(entity);
            var method = target.GetType().GetCustomAttributes(typeof(DataEntityMethodAttribute), true).Cast<DataEntityMethodAttribute>().FirstOrDefault(a => a.Name == methodName);
            if (method == null || method.CommandType == null) throw new InvalidOperationException(entity + " has no method " + methodName);
            var command = Activator.CreateInstance(method.CommandType);
            var args = arguments ?? new ArgumentDictionary();
            args["Entity"] = entity;
            foreach (var pair in args)
            {
                var member = Melmedex.Core.DataModel.DataObjects.DataObject.FindMember(method.CommandType, pair.Key);
                if (member != null) CommandManager.SetValue(member, command, ValueConverter.Convert(pair.Value, CommandManager.MemberType(member)));
            }
            InvokeAsync(command).Wait();
        }

        public void InvokeOperationAsync(string name, Action operation) { operation(); }
    }
}
