// Host stand-in: members part 002 calls.
namespace Melmedex.Utilities
{
    public partial struct Color
    {
        public Color(int red, int green, int blue) : this() { Red = red; Green = green; Blue = blue; }
    }
}
