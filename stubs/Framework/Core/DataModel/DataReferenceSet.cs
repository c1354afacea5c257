// Host stand-in: an ordered set of data references.
using System;
using System.Collections.Generic;

namespace Melmedex.Core.DataModel
{
    [Serializable]
    public class DataReferenceSet : IEnumerable<DataReference>
    {
        private readonly List<DataReference> _items = new List<DataReference>();
        public DataReferenceSet() { }
        public DataReferenceSet(IEnumerable<DataReference> references) { if (references != null) foreach (var r in references) Add(r); }
        public int Count { get { return _items.Count; } }
        public DataReference this[int index] { get { return _items[index]; } }
        public void Add(DataReference reference) { if (reference != null && !_items.Contains(reference)) _items.Add(reference); }
        public bool Remove(DataReference reference) { return _items.Remove(reference); }
        public bool Contains(DataReference reference) { return _items.Contains(reference); }
        public IEnumerator<DataReference> GetEnumerator() { return _items.GetEnumerator(); }
        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() { return _items.GetEnumerator(); }
    }
}
