// Host stand-in: members part 003 calls.
using System;
using System.Linq;
using System.Reflection;
using Melmedex.Core.DataModel;

namespace Melmedex.Core.Commands
{
    public partial class ExecutionContext
    {
        public void InvokeMethodAndWait(DataReference entity, string methodName, ArgumentDictionary arguments)
        {
            object target = Project.Bind(entity);
            var method = target.GetType().GetCustomAttributes<DataEntityMethodAttribute>(true).FirstOrDefault(a => a.Name == methodName);
            if (method == null)
                throw new InvalidOperationException(string.Format("{0} has no method {1}.", entity.Type, methodName));
            string name = CommandManager.CommandNames.FirstOrDefault(n => CommandManager.Find(n) == method.CommandType);
            if (name == null)
                throw new InvalidOperationException(string.Format("The command of method {0} is not registered.", methodName));
            var all = new ArgumentDictionary(arguments ?? new ArgumentDictionary());
            all["Entity"] = entity;
            InvokeAsync(name, all).Wait();
        }

        IProtectedContext IFullContext.ParentContext { get { return ParentContext; } }
        IFullContext IFullContext.RootContext { get { return RootContext; } }

        public IFullContext CreateCallbackContext() { return RootContext; }

        public void PretendToInvoke(object command) { InvokeAsync(command).Wait(); }
    }
}
