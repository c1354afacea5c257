namespace Melmedex.Addins.Infrastructure.Interfaces
{
    /// <summary>
    /// Describes the data requested over a data connection.
    /// </summary>
    public interface ITransferDataArgs
    {
        /// <summary>
        /// Gets the requested data type.
        /// </summary>
        string DataType { get; }

    }
}
