// Host stand-in: a width and height in pixels.
namespace Melmedex.UI.Toolkit.Drawing
{
    public struct Size
    {
        public Size(int width, int height) { Width = width; Height = height; }
        public int Width { get; private set; }
        public int Height { get; private set; }
    }
}
