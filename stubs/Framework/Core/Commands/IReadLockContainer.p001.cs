// Host stand-in: members part 001 calls.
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
