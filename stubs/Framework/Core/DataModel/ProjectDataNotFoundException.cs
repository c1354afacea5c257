// Host stand-in: thrown when the project holds no data object a reference names.
namespace Melmedex.Core.DataModel
{
    public partial class ProjectDataNotFoundException : System.Exception
    {
        public ProjectDataNotFoundException(string message) : base(message) { }
    }
}
