// Host stand-in: an unordered set of distinct items.
using System.Collections.Generic;

namespace Melmedex.Utilities.Collections
{
    public class Set<T> : HashSet<T>
    {
        public Set() { }
        public Set(IEnumerable<T> items) : base(items) { }
        public void AddMany(IEnumerable<T> items) { UnionWith(items); }
        public Set<T> Difference(IEnumerable<T> other) { var result = new Set<T>(this); result.ExceptWith(other); return result; }
        public Set<T> Intersection(IEnumerable<T> other) { var result = new Set<T>(this); result.IntersectWith(other); return result; }
    }
}
