// Host stand-in: two values kept together.
namespace Melmedex.Utilities
{
    public class Pair<TFirst, TSecond>
    {
        public Pair(TFirst first, TSecond second) { First = first; Second = second; }
        public TFirst First { get; set; }
        public TSecond Second { get; set; }
    }
}
