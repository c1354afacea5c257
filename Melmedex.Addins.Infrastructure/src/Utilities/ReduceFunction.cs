namespace Melmedex.Addins.Infrastructure.Utilities
{
    /// <summary>
    ///     Represents a function that combines an accumulated value with the next item of an enumeration.
    /// </summary>
    /// <typeparam name="T">The type of the items and of the accumulated value.</typeparam>
    /// <param name="accumulated">The value accumulated so far</param>
    /// <param name="item">The current item</param>
    /// <returns>The new accumulated value</returns>
    public delegate T ReduceFunction<T>(T accumulated, T item);
}
