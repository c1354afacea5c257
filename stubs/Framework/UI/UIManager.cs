// Host stand-in: the user interface of the host; the stand-in runs without one.
namespace Melmedex.UI
{
    public class UIManager
    {
        private static readonly UIManager instance = new UIManager();
        public static UIManager Instance { get { return instance; } }
        public static bool IsRunningInteractively { get { return false; } }
        public MainWindow MainWindow { get; } = new MainWindow();
        public Workspaces.Workspace GetActiveWorkspace() { return null; }
    }
}
