// Host stand-in: the validation capabilities a component template may name in its validation expression, by number.
namespace Melmedex.Core.Components.Validation
{
    public static class Capability
    {
        public static int None = 0;
        public static int Geometry = 1;
        public static int Mesh = 2;
        public static int Setup = 3;
        public static int Solution = 4;
        public static int Results = 5;
    }
}
