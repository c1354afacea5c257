// Host stand-in: an RGB colour of a chart style.
using System;

namespace Melmedex.Graphics.Data.RenderStyle
{
    [Serializable]
    public class Color
    {
        public Color(int red, int green, int blue) { Red = red; Green = green; Blue = blue; }
        public int Red { get; private set; }
        public int Green { get; private set; }
        public int Blue { get; private set; }
    }
}
