// Host stand-in: a push button; PerformClick raises Click.
namespace Melmedex.UI.Toolkit
{
    public class Button : Control
    {
        public Button() { }
        public Button(string text) { Text = text; }
        public event EventDelegate Click;
        public void PerformClick() { if (Click != null) Click(this, new EventArgs()); }
    }
}
