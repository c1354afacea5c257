// Host stand-in: a workspace of the user interface and its views.
namespace Melmedex.UI.Workspaces
{
    public class Workspace
    {
        public Views.View GetView(string name) { return null; }

        /// <summary>The main window dialogs are shown over (no window here).</summary>
        public static Workspace Current { get; } = new Workspace();
        public WindowFrame FrameWindow { get; } = new WindowFrame();

        public class WindowFrame
        {
            public object Window { get { return null; } }
        }
    }
}
