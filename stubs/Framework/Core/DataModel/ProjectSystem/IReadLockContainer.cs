// Host stand-in: a context that takes read locks on containers.
using System;

namespace Melmedex.Core.DataModel.ProjectSystem
{
    public partial interface IReadLockContainer
    {
        IDisposable ContainerReadLock(DataContainerReference container);
        IDisposable SuspendContainerLock(DataContainerReference container);
    }
}
