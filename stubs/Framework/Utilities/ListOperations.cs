// Host stand-in: small list helpers over sequences.
using System.Collections.Generic;
using System.Linq;

namespace Melmedex.Utilities
{
    public static partial class ListOperations
    {
        public static List<T> Create<T>(params T[] items) { return new List<T>(items); }
        public static IEnumerable<T> Concatenate<T>(IEnumerable<T> first, IEnumerable<T> second) { return first.Concat(second); }
        public static IEnumerable<T> Concatenate<T>(IEnumerable<IEnumerable<T>> sequences) { return sequences.SelectMany(s => s); }
        public static int Count<T>(IEnumerable<T> items) { return items.Count(); }
        public static T First<T>(IEnumerable<T> items) { return items.First(); }
        public static T TryFirst<T>(this IEnumerable<T> items) { return items == null ? default(T) : items.FirstOrDefault(); }
        public static bool Contains<T>(T item, IEnumerable<T> items) { return items.Contains(item); }
        public static bool IsEmpty<T>(this IEnumerable<T> items) { return !items.Any(); }
    }
}
