// Host stand-in: members part 002 calls.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Melmedex.Core.DataModel.ProjectSystem
{
    public partial class Project
    {
        private readonly Dictionary<DataReference, PersistentDataId> _persistentIds = new Dictionary<DataReference, PersistentDataId>();
        private readonly Dictionary<DataContainerReference, DateTime> _updateTimes = new Dictionary<DataContainerReference, DateTime>();

        /// <summary>The id a data object keeps across saves (made on first request).</summary>
        public PersistentDataId GetPersistentId(DataReference reference)
        {
            PersistentDataId id;
            if (!_persistentIds.TryGetValue(reference, out id)) _persistentIds[reference] = id = new PersistentDataId(Guid.NewGuid().ToString());
            return id;
        }

        public DataReference GetPersistedDataReference(PersistentDataId id)
        {
            return _persistentIds.Where(p => p.Value.Equals(id)).Select(p => p.Key).FirstOrDefault();
        }

        public DateTime GetLastUpdateTime(DataContainerReference container) { DateTime t; return _updateTimes.TryGetValue(container, out t) ? t : DateTime.MinValue; }
        public void SignalRefreshed(DataContainerReference container) { _updateTimes[container] = DateTime.Now; }
        public void ResetTrackingSignificantData(DataContainerReference container) { }
        public bool Implements<T>(DataReference reference) where T : class { return TryBind<T>(reference) != null; }
    }
}
