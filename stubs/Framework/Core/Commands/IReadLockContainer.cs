// Host stand-in: a context that takes read locks on containers.
using System;
using Melmedex.Core.DataModel.ProjectSystem;

namespace Melmedex.Core.Commands
{
    public partial interface IReadLockContainer
    {
        IDisposable ContainerReadLock(DataContainerReference container);
        IDisposable SuspendContainerLock(DataContainerReference container);
    }
}
