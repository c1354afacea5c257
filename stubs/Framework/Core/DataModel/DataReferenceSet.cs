// Host stand-in: an ordered set of data references, as a data object property holds it.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Melmedex.Core.DataModel
{
    public partial interface IDataReferenceSet : IEnumerable<DataReference> { }

    [Serializable]
    public partial class DataReferenceSet : List<DataReference>, IDataReferenceSet
    {
        public DataReferenceSet() { }
        public DataReferenceSet(IEnumerable<DataReference> references) : base((references ?? Enumerable.Empty<DataReference>()).Where(r => r != null).Distinct()) { }
        public new void Add(DataReference reference) { if (reference != null && !Contains(reference)) base.Add(reference); }
    }
}
