// Host stand-in: members part 003 calls.
using System.Collections.Generic;

namespace Melmedex.Core.Persistence.Migration
{
    public partial class MigrationHandlerForEntityTypeRename
    {
        public MigrationHandlerForEntityTypeRename(string fullyQualifiedHandlerName, PersistenceScope scope, IEnumerable<string> containerTypes, string oldTypeName, string newTypeName)
            : this(fullyQualifiedHandlerName, null, scope, containerTypes, oldTypeName, newTypeName) { }
    }
}
