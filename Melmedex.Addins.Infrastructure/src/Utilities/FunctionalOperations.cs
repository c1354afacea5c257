using System.Collections.Generic;

namespace Melmedex.Addins.Infrastructure.Utilities
{
    /// <summary>
    /// Lazy list operations over the delegate types of this namespace. The results are
    /// evaluated when enumerated, so they reflect later changes of the source.
    /// </summary>
    public static class FunctionalOperations
    {
        /// <summary>
        /// The items for which the filter returns true.
        /// </summary>
        public static IEnumerable<T> Filter<T>(FilterFunction<T> filter, IEnumerable<T> items)
        {
            foreach (T item in items)
            {
                if (filter(item))
                {
                    yield return item;
                }
            }
        }

        /// <summary>
        /// Each item mapped by the function.
        /// </summary>
        public static IEnumerable<T> Map<T>(MapFunction<T> map, IEnumerable<T> items)
        {
            foreach (T item in items)
            {
                yield return map(item);
            }
        }

        /// <summary>
        /// Each item mapped by the function to another type.
        /// </summary>
        public static IEnumerable<TReturnType> MapWithTypeChange<T, TReturnType>(MapFunctionTypeChange<T, TReturnType> map, IEnumerable<T> items)
        {
            foreach (T item in items)
            {
                yield return map(item);
            }
        }

        /// <summary>
        /// Calls the function on each item, at once.
        /// </summary>
        public static void Iterate<T>(IterateFunction<T> function, IEnumerable<T> items)
        {
            foreach (T item in items)
            {
                function(item);
            }
        }

        /// <summary>
        /// Folds the items into one value, starting from the initial value.
        /// </summary>
        public static T Reduce<T>(ReduceFunction<T> reduce, IEnumerable<T> items, T initial)
        {
            T accumulated = initial;
            foreach (T item in items)
            {
                accumulated = reduce(accumulated, item);
            }
            return accumulated;
        }
    }
}
