// Host stand-in: the main window dialogs are shown over (no window here).
namespace Melmedex.UI.Workspaces
{
    public class Workspace
    {
        public static Workspace Current { get; } = new Workspace();
        public WindowFrame FrameWindow { get; } = new WindowFrame();

        public class WindowFrame
        {
            public object Window { get { return null; } }
        }
    }
}
