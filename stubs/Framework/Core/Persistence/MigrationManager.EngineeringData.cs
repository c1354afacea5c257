// Host stand-in: members part 002 calls.
using System.Collections.Generic;
using Melmedex.Core.DataModel;

namespace Melmedex.Core.Persistence
{
    public partial class MigrationManager
    {
        private readonly Dictionary<DataIdentifier, DataIdentifier> _renamed = new Dictionary<DataIdentifier, DataIdentifier>();

        /// <summary>The reference a persisted id will have once loaded (none known before the load).</summary>
        public DataReference GetUnboundDataReference(PersistentDataId id) { return null; }

        /// <summary>Forgets a stored entity removed during migration.</summary>
        public void DeletePersistentIdFromDataReferenceCache(DataIdentifier id) { _renamed.Remove(id); }

    }
}
