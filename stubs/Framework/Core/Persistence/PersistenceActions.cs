// Host stand-in: what the persistence layer is doing with the project.
namespace Melmedex.Core.Persistence
{
    public enum PersistenceActions
    {
        Saving,
        SaveAs,
        Opening,
        Archiving,
        Copying,
        Importing
    }
}
