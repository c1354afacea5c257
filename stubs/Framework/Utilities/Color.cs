// Host stand-in: an RGB colour.
using System;

namespace Melmedex.Utilities
{
    public class Color
    {
        public int Red { get; set; }
        public int Green { get; set; }
        public int Blue { get; set; }
    }
}
