namespace Melmedex.Addins.Infrastructure.Utilities
{
    /// <summary>
    ///     Represents a function that will be applied to every value in an enumeration resulting in a value of a different type
    /// </summary>
    /// <typeparam name="T">The type of the value to map from.</typeparam>
    /// <typeparam name="TReturnType">The type of the value that gets mapped to.</typeparam>
    /// <param name="item">The current item to transform</param>
    /// <returns>The result of the transformation on this item</returns>
    public delegate TReturnType MapFunctionTypeChange<T, TReturnType>(T item);
}
