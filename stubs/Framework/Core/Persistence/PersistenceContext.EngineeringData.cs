// Host stand-in: members part 002 calls.
using System;

namespace Melmedex.Core.Persistence
{
    public partial class PersistenceContext
    {
        public PersistenceContextUsage ContextUsage { get; set; }
    }
}
