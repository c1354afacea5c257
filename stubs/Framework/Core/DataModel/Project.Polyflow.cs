// Host stand-in: members part 003 calls.
using System;
using System.Collections.Generic;

namespace Melmedex.Core.DataModel.ProjectSystem
{
    public partial class Project
    {
        readonly Dictionary<DataContainerReference, long> _lastUpdate = new Dictionary<DataContainerReference, long>();
        readonly HashSet<DataContainerReference> _modified = new HashSet<DataContainerReference>();

        public bool IsModified(DataContainerReference reference) { return reference != null && _modified.Contains(reference); }

        /// <summary>Ticks of the container's last refresh or output generation; 0 when never.</summary>
        public long GetLastUpdateTime(DataContainerReference reference)
        {
            long ticks;
            return reference != null && _lastUpdate.TryGetValue(reference, out ticks) ? ticks : 0;
        }

        void Touch(DataContainerReference reference)
        {
            if (reference == null) return;
            long now = DateTime.UtcNow.Ticks, last;
            // strictly increasing, so two signals in one tick still order
            _lastUpdate[reference] = _lastUpdate.TryGetValue(reference, out last) && last >= now ? last + 1 : now;
        }
    }
}
