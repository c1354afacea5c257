using System.Collections.Generic;

namespace Melmedex.Rom.Utilities
{
    internal static class TBExportExtensions
    {
        /// <summary>
        /// Very simple run-length compression for consecutive generated numbers:
        /// blocks of more than 3 consecutive numbers are replaced by the first number, '-1', and the last number in the block.
        /// Example input: { 1, 2, 3, 5, 6, 7, 8, 11, 12, 13, 14, 15, 16, 17, 18, 19, 43 }
        /// Compressed output: { 1, 2, 3, 5, -1, 8, 11, -1, 19, 43 }.
        /// </summary>
        /// <param name="numbers">The input, assumed to be sorted.</param>
        /// <returns>The compressed sequence.</returns>
        internal static IEnumerable<int> CompressConsecutive(this IEnumerable<int> numbers)
        {
            // The enumerator is advanced by hand so each value is read once; an empty input yields
            // nothing, and an unsorted input simply breaks blocks wherever consecutiveness stops.
            using (IEnumerator<int> enumerator = numbers.GetEnumerator())
            {
                var hasMore = enumerator.MoveNext();
                while (hasMore)
                {
                    // Get the first number of a block, and remember it
                    var first = enumerator.Current;
                    var last = enumerator.Current;

                    // Be greedy and look for the last consecutive number
                    while ((hasMore = enumerator.MoveNext()) && enumerator.Current == last + 1)
                    {
                        last = enumerator.Current;
                    }

                    // When there are 3 or less numbers, enumerate them normally because the compression is useless
                    if (last - first + 1 <= 3)
                    {
                        for (var i = first; i <= last; i++)
                        {
                            yield return i;
                        }
                    }
                    else
                    {
                        // Otherwise compress the block
                        yield return first;
                        // A -1 in the input itself is indistinguishable from this marker in the
                        // output.
                        yield return -1;
                        yield return last;
                    }
                }
            }
        }
    }
}
