// Host stand-in: small list helpers.
using System.Collections.Generic;
using System.Linq;

namespace Melmedex.Utilities
{
    public static class ListOperations
    {
        public static List<T> Create<T>(params T[] items) { return new List<T>(items ?? new T[0]); }
        public static List<T> Capture<T>(IEnumerable<T> items) { return new List<T>(items ?? Enumerable.Empty<T>()); }
        public static T First<T>(IEnumerable<T> items) { return items == null ? default(T) : items.FirstOrDefault(); }
    }
}
