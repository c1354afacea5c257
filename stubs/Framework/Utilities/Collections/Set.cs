// Host stand-in: an unordered set of distinct items.
using System.Collections.Generic;

namespace Melmedex.Utilities.Collections
{
    public class Set<T> : HashSet<T>
    {
        public Set() { }
        public Set(IEnumerable<T> items) : base(items) { }
    }
}
