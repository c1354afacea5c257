// Host stand-in: a read-only set of data references.
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Melmedex.Core.DataModel
{
    public class DataReferenceSet : ReadOnlyCollection<DataReference>
    {
        public DataReferenceSet() : base(new List<DataReference>()) { }
        public DataReferenceSet(IEnumerable<DataReference> references) : base(new List<DataReference>(references)) { }
    }
}
