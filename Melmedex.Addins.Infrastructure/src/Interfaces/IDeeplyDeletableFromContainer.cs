namespace Melmedex.Addins.Infrastructure.Interfaces
{
    /// <summary>
    /// Framework object DeleteContainedDataObjects Method.
    /// </summary>
    public interface IDeeplyDeletableFromContainer
    {
        /// <summary>
        /// Delete all objects contained from the data object.
        /// Particularly for deletion from the container content manager.
        /// </summary>
        void DeleteContainedDataObjects();
    }
}
