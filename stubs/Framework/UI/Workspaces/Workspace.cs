// Host stand-in: a workspace of the user interface and its views.
namespace Melmedex.UI.Workspaces
{
    public class Workspace
    {
        public Views.View GetView(string name) { return null; }

        /// <summary>The main window dialogs are shown over (no window here).</summary>
        public static Workspace Current { get; } = new Workspace();
        public WindowFrame FrameWindow { get; } = new WindowFrame();

        /// <summary>Status texts shown by key; headless they go to the console.</summary>
        public System.Collections.Generic.Dictionary<string, string> Status { get; } = new System.Collections.Generic.Dictionary<string, string>();
        public void SetStatus(string key, string text, object image) { Status[key] = text; System.Console.WriteLine(text); }
        public void ClearStatus(string key) { Status.Remove(key); }

        public class WindowFrame
        {
            public object Window { get { return null; } }
        }
    }
}
