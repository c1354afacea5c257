namespace Melmedex.Addins.Infrastructure.DataObjectBaseClasses
{
    /// <summary>
    /// Designates whether a constructor is chosen or whether
    /// it is for use by the SynchronizeHelper after
    /// properties may have changed.
    /// </summary>
    public enum DataObjectConstructorChooser
    {
        /// <summary>
        /// The only member; there is no separate constructor choice for synchronization.
        /// </summary>
        CreationConstructor
    }
}
