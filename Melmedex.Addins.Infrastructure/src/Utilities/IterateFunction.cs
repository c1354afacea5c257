namespace Melmedex.Addins.Infrastructure.Utilities
{
    /// <summary>
    ///     Represents a function that will be applied to every value in an enumeration.
    /// </summary>
    /// <typeparam name="T">The type of the item.</typeparam>
    /// <param name="item">The current item</param>
    public delegate void IterateFunction<T>(T item);
}
