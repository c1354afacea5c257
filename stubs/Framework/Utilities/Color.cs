// Host stand-in: a colour preference value.
namespace Melmedex.Utilities
{
    public partial struct Color
    {
        public int Red { get; set; }
        public int Green { get; set; }
        public int Blue { get; set; }
    }
}
