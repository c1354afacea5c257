// Host stand-in: members part 001 calls.
namespace Melmedex.Core.DataModel.ProjectSystem
{
    public partial interface IReadDataModel
    {
    }
}
