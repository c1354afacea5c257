// Host stand-in: members part 001 calls.
using System;

namespace Melmedex.Core.Commands
{
    public static partial class CurrentContext
    {
        private sealed class Restore : IDisposable { public void Dispose() { Pop(); } }

        public static void Push(IQueryContext context) { Push((ExecutionContext)context); }

        /// <summary>Makes the context current until the returned object is disposed.</summary>
        public static IDisposable Use(IQueryContext context)
        {
            Push((ExecutionContext)context);
            return new Restore();
        }
    }
}
