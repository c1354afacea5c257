// Host stand-in: the names of the physical quantities the units manager knows.
namespace Melmedex.Core.Units
{
    public static class QuantityNames
    {
        public static readonly string Length = "Length";
        public static readonly string Mass = "Mass";
        public static readonly string Time = "Time";
        public static readonly string Temperature = "Temperature";
        public static readonly string Angle = "Angle";
        public static readonly string Current = "Current";
        public static readonly string Pressure = "Pressure";
        public static readonly string Velocity = "Velocity";
        public static readonly string Density = "Density";
        public static readonly string Force = "Force";
    }
}
