// Host stand-in: a context that takes write locks on containers.
using System;

namespace Melmedex.Core.DataModel.ProjectSystem
{
    public partial interface IWriteLockContainer
    {
        IDisposable ContainerWriteLock(DataContainerReference container);
    }
}
