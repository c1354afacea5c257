namespace Melmedex.Addins.Infrastructure.Interfaces
{
    /// <summary>
    /// Represents an object that is responsible for a working directory.
    /// </summary>
    public interface IOwnWorkingDirectory: IDataModelObject
    {
        /// <summary>
        /// The directory where the task was run.
        /// </summary>
        string WorkingDirectory { get; }

    }
}
