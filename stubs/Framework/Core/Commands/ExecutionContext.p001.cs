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

        public void InvokeOperationAsync(string name, Action operation) { operation(); }
    }
}
