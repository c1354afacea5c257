// Host stand-in: list helpers the parts call on collections.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Melmedex.Utilities
{
    public static partial class ListOperations
    {
        /// <summary>The first element; throws when there is none.</summary>
        public static T First<T>(IEnumerable<T> items)
        {
            foreach (T item in items) return item;
            throw new InvalidOperationException("The list is empty.");
        }

        /// <summary>The first element, or the default when there is none.</summary>
        public static T TryFirst<T>(IEnumerable<T> items) { return items == null ? default(T) : items.FirstOrDefault(); }
        public static T TryFirst<T>(this IList<T> items) { return ((IEnumerable<T>)items).FirstOrDefault(); }
        public static List<T> Create<T>(params T[] items) { return new List<T>(items); }
        public static List<T> Concatenate<T>(IEnumerable<T> first, IEnumerable<T> second) { return first.Concat(second).ToList(); }
        public static bool Contains<T>(IEnumerable<T> items, T item) { return items.Contains(item); }
        public static int Count<T>(IEnumerable<T> items) { return items.Count(); }
        public static bool IsEmpty<T>(IEnumerable<T> items) { return !items.Any(); }
    }
}
