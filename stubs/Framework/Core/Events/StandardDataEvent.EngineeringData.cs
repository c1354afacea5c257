// Host stand-in: members part 002 calls.
using System.Collections.Generic;
using Melmedex.Core.DataModel;

namespace Melmedex.Core.Events
{
    public partial class StandardDataEvent
    {
        public IEnumerable<DataReference> GetDataEntities() { object v; return Data.TryGetValue("DataReferences", out v) && v is IEnumerable<DataReference> e ? e : new List<DataReference>(); }
    }
}
