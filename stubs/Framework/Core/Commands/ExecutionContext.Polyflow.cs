// Host stand-in: members part 003 calls.
using System;
using System.Linq;
using System.Reflection;
using Melmedex.Core.DataModel;

namespace Melmedex.Core.Commands
{
    public partial class ExecutionContext : CommandContext
    {
        IProtectedContext IFullContext.ParentContext { get { return ParentContext; } }
        IFullContext IFullContext.RootContext { get { return RootContext; } }

        public IFullContext CreateCallbackContext() { return RootContext; }

        public void PretendToInvoke(object command) { InvokeAsync(command).Wait(); }
    }
}
