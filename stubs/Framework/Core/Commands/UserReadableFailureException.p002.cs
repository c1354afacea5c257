// Host stand-in: members part 002 calls.
using System;

namespace Melmedex.Core.Commands
{
    public partial class UserReadableFailureException
    {
        public bool IncludeCallStack { get; private set; } = true;
        public UserReadableFailureException SetIncludeCallStack(bool include) { IncludeCallStack = include; return this; }
    }
}
