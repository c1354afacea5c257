namespace Melmedex.Addins.Infrastructure.Xml.TemplatesLoader.Detail
{
    /// <summary>
    ///     Denotes an internal vs an external cell type
    /// </summary>
    internal enum CellType
    {
        /// <summary>
        ///     Undefined state.
        /// </summary>
        Undefined,

        /// <summary>
        ///     Denotes the internal cell
        /// </summary>
        Internal,

        /// <summary>
        ///     Denotes the external cell
        /// </summary>
        External
    }
}
