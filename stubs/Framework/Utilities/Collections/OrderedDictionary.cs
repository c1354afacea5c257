// Host stand-in: a dictionary that keeps the order keys were added in.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Melmedex.Utilities.Collections
{
    public class OrderedDictionary<TKey, TValue> : IEnumerable<KeyValuePair<TKey, TValue>>
    {
        private readonly List<KeyValuePair<TKey, TValue>> _items = new List<KeyValuePair<TKey, TValue>>();
        public int Count { get { return _items.Count; } }
        public List<TKey> Keys { get { return _items.Select(i => i.Key).ToList(); } }
        public List<TValue> Values { get { return _items.Select(i => i.Value).ToList(); } }
        public bool ContainsKey(TKey key) { return _items.Any(i => Equals(i.Key, key)); }
        public void Add(TKey key, TValue value) { if (ContainsKey(key)) throw new ArgumentException("Duplicate key " + key); _items.Add(new KeyValuePair<TKey, TValue>(key, value)); }
        public bool Remove(TKey key) { return _items.RemoveAll(i => Equals(i.Key, key)) > 0; }
        public bool TryGetValue(TKey key, out TValue value)
        {
            foreach (var i in _items) if (Equals(i.Key, key)) { value = i.Value; return true; }
            value = default(TValue); return false;
        }
        public TValue this[TKey key]
        {
            get { TValue v; if (!TryGetValue(key, out v)) throw new KeyNotFoundException(key.ToString()); return v; }
            set { int k = _items.FindIndex(i => Equals(i.Key, key)); if (k < 0) _items.Add(new KeyValuePair<TKey, TValue>(key, value)); else _items[k] = new KeyValuePair<TKey, TValue>(key, value); }
        }
        public IEnumerator<KeyValuePair<TKey, TValue>> GetEnumerator() { return _items.GetEnumerator(); }
        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() { return GetEnumerator(); }
    }
}
