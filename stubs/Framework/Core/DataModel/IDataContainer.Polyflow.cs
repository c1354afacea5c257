// Host stand-in: members part 003 calls.
namespace Melmedex.Core.DataModel.ProjectSystem
{
    public partial interface IDataContainer
    {
        string GetTypeString();
    }
}
