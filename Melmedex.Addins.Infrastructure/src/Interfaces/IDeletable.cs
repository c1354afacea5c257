namespace Melmedex.Addins.Infrastructure.Interfaces
{
    /// <summary>
    /// Provide a common interface to delete a solver task
    /// object.
    /// </summary>
    public interface IDeletable
    {
        /// <summary>
        /// Deletes the object.
        /// </summary>
        void Delete();
    }
}
