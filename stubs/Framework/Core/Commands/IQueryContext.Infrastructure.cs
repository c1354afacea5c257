// Host stand-in: members part 001 calls.
using System;
using Melmedex.Core.DataModel.ProjectSystem;

namespace Melmedex.Core.Commands
{
    public partial interface IQueryContext : Melmedex.Core.DataModel.IExecutionContext
    {
        IDisposable SuspendContainerLock(DataContainerReference container);
        void InvokeWithValidArgs(string name, params object[] arguments);
        Melmedex.Core.Addins.AddinManager AddinManager { get; }
    }

    public partial interface IProtectedContext
    {
    }

    public partial interface IFullContext
    {
        void InvokeOperationAsync(string name, Action operation);
    }
}
