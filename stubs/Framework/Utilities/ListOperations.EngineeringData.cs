// Host stand-in: members part 002 calls.
using System.Collections.Generic;
using System.Linq;

namespace Melmedex.Utilities
{
    public static partial class ListOperations
    {
        /// <summary>A copy of the items taken now (so the source may change while the copy is walked).</summary>
        public static List<T> Capture<T>(IEnumerable<T> items) { return items == null ? new List<T>() : items.ToList(); }
    }
}
