// Host stand-in: a text label.
namespace Melmedex.UI.Toolkit
{
    public class Label : Control
    {
        public Label() { }
        public Label(string text) { Text = text; }
    }
}
