// Host stand-in: members part 001 calls.
using System.Collections.Generic;
using Melmedex.Core.DataModel;

namespace Melmedex.Core.Persistence
{
    public partial class MigrationManager
    {
        /// <summary>The data identifiers migration changed, old to new, so stored references can follow.</summary>
        public Dictionary<DataIdentifier, DataIdentifier> ChangedDataIdentifiers { get; } = new Dictionary<DataIdentifier, DataIdentifier>();

        public void ChangeDataIdentifierForDataReferenceCache(DataIdentifier oldIdentifier, DataIdentifier newIdentifier) { ChangedDataIdentifiers[oldIdentifier] = newIdentifier; }

        public void SignalPersistedEntityTypeChanged(string containerName, string oldEntityType, string newEntityType) { }
    }
}
