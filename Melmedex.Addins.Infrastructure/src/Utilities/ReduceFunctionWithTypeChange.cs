namespace Melmedex.Addins.Infrastructure.Utilities
{
    /// <summary>
    ///     Represents a function that combines an accumulated value of another type with the next item of an enumeration.
    /// </summary>
    /// <typeparam name="T">The type of the items.</typeparam>
    /// <typeparam name="TReturnType">The type of the accumulated value.</typeparam>
    /// <param name="accumulated">The value accumulated so far</param>
    /// <param name="item">The current item</param>
    /// <returns>The new accumulated value</returns>
    public delegate TReturnType ReduceFunctionWithTypeChange<T, TReturnType>(TReturnType accumulated, T item);
}
