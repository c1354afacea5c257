// Host stand-in: an ordered set of data references.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Melmedex.Core.DataModel
{
    public partial interface IDataReferenceSet : IEnumerable<DataReference> { }

    public partial class DataReferenceSet : IDataReferenceSet
    {
        private readonly List<DataReference> _references;
        public DataReferenceSet() : this(Enumerable.Empty<DataReference>()) { }
        public DataReferenceSet(IEnumerable<DataReference> references) { _references = references.Distinct().ToList(); }
        public int Count { get { return _references.Count; } }
        public IEnumerator<DataReference> GetEnumerator() { return _references.GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
    }
}
