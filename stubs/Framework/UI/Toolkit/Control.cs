// Host stand-in: the base of the toolkit's controls (no window here).
namespace Melmedex.UI.Toolkit
{
    public class Control
    {
        public string Text { get; set; }
        public bool Visible { get; set; } = true;
        public bool Enabled { get; set; } = true;
        public int Width { get; set; }
        public int Height { get; set; }
        public Drawing.Point Location { get; set; }
        public void Refresh() { }
    }
}
