// Host stand-in: a workspace of the user interface and its views.
namespace Melmedex.UI.Workspaces
{
    public class Workspace
    {
        public Views.View GetView(string name) { return null; }
    }
}
