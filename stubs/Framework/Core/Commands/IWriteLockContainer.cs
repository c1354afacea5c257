// Host stand-in: the context face that takes a container's write lock.
using System;
using Melmedex.Core.DataModel.ProjectSystem;

namespace Melmedex.Core.Commands
{
    public partial interface IWriteLockContainer
    {
        IDisposable ContainerWriteLock(DataContainerReference container);
    }
}
