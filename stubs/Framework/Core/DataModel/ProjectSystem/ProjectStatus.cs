// Host stand-in: what the project is busy with.
namespace Melmedex.Core.DataModel.ProjectSystem
{
    public class ProjectStatus
    {
        public bool IsUpdatingDesignPoints { get; set; }
    }
}
