// Host stand-in: the user interface of the host; the stand-in runs without one.
namespace Melmedex.UI
{
    public class UIManager
    {
        private static readonly UIManager instance = new UIManager();
        public static UIManager Instance { get { return instance; } }
        public static bool IsRunningInteractively { get { return false; } }
        public MainWindow MainWindow { get; } = new MainWindow();
        public UIEventSource UIEventSource { get; } = new UIEventSource();
        public Melmedex.Core.Events.EventManager EventManager { get { return null; } }
        public void InvokeOperation(string name, System.Action operation, bool wait) { operation(); }
        public void InvokeOperation(string name, System.Delegate operation, bool wait) { operation.DynamicInvoke(); }
        public void InvokeAsync(string name, System.Action operation) { operation(); }
        public Workspaces.Workspace GetActiveWorkspace() { return null; }
    }
}
