// Host stand-in: the project a context works on.
namespace Melmedex.Core.DataModel.ProjectSystem
{
    public partial interface IProject
    {
        T TryBind<T>(DataReference reference) where T : class;
    }

    public partial class Project : IProject
    {
    }
}
