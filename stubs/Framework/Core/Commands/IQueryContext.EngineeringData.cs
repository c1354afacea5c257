// Host stand-in: members part 002 calls.
using System;

namespace Melmedex.Core.Commands
{
    public partial interface IQueryContext : IReadLockContainer, Melmedex.Core.DataModel.IExecutionContext { }
}
