// Host stand-in: members part 003 calls.

namespace Melmedex.Core.DataModel.ProjectSystem
{
    public partial interface IReadDataModel
    {
        string GetContainerType(DataContainerReference reference);
        System.Collections.ObjectModel.ReadOnlyCollection<DataContainerReference> GetContainers();
    }
}
