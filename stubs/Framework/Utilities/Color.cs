// Host stand-in: an RGB colour.
using System;

namespace Melmedex.Utilities
{
    [Serializable]
    public class Color
    {
        public Color() { }
        public Color(int red, int green, int blue) { Red = (byte)red; Green = (byte)green; Blue = (byte)blue; }
        public byte Red { get; set; }
        public byte Green { get; set; }
        public byte Blue { get; set; }
    }
}
