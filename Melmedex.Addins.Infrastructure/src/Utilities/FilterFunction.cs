namespace Melmedex.Addins.Infrastructure.Utilities
{
    /// <summary>
    ///     Represents a function that decides whether an item of an enumeration is kept.
    /// </summary>
    /// <typeparam name="T">The type of the item.</typeparam>
    /// <param name="item">The current item to check</param>
    /// <returns>True if the item is kept, otherwise false</returns>
    public delegate bool FilterFunction<T>(T item);
}
