// Host stand-in: the project as the data model sees it.
namespace Melmedex.Core.DataModel.ProjectSystem
{
    public partial interface IDataProject : IReadDataModel
    {
        IDataContainer GetContainerObject(DataContainerReference reference, object key);
    }

    public partial class Project : IDataProject
    {
    }
}
