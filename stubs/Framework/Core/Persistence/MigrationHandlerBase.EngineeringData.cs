// Host stand-in: members part 002 calls.
using System;

namespace Melmedex.Core.Persistence
{
    public abstract partial class MigrationHandlerBase
    {
        protected MigrationHandlerBase(string fullyQualifiedHandlerName) : this(fullyQualifiedHandlerName, PersistenceScope.Project) { }

        public PersistenceScope PersistenceScope { get { return Scope; } set { Scope = value; } }
    }
}
