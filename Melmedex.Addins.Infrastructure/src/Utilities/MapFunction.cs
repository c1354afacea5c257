namespace Melmedex.Addins.Infrastructure.Utilities
{
    /// <summary>
    ///     Represents a function that will be applied to every value in an enumeration resulting in a different instance of
    ///     that same type.
    /// </summary>
    /// <typeparam name="T">The type representing the value to map from and to.</typeparam>
    /// <param name="item">The current item to transform</param>
    /// <returns>The result of the transformation on this item</returns>
    public delegate T MapFunction<T>(T item);
}
