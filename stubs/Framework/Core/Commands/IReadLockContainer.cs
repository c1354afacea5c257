// Host stand-in: a context that can take container read locks.
using System;

namespace Melmedex.Core.Commands
{
    public interface IReadLockContainer { }
}
