// Host stand-in: whether unregistering a file deletes it when nothing else uses it.
namespace Melmedex.Core.FileManagement.Commands
{
    public enum DeleteIfNotUsed
    {
        No,
        Yes,
        DoNotDelete = No,
        Always = Yes,
        Force = Yes
    }
}
