// Host stand-in: members part 004 calls.
using System.Linq;

namespace Melmedex.Core.Units
{
    public partial class Quantity
    {
        public static bool operator <(Quantity a, Quantity b) { return a.CompareTo(b) < 0; }
        public static bool operator >(Quantity a, Quantity b) { return a.CompareTo(b) > 0; }
    }

    public static partial class UnitsManager
    {
        private static readonly string[] BaseUnits = { "m", "kg", "s", "K", "A", "mol", "rad" };

        /// <summary>The unit of the same dimension made of the system's base units, e.g. "mm" gives "m", "rev min^-1" gives "s^-1 rad" (SI only in the stand-in).</summary>
        public static string ToComputationalUnitForUnitSystem(string unit, string unitSystem, bool allowTemperatureOffset)
        {
            var dims = Resolve(unit).Dims;
            return string.Join(" ", Enumerable.Range(0, 7).Where(i => dims[i] != 0).Select(i => dims[i] == 1 ? BaseUnits[i] : BaseUnits[i] + "^" + dims[i]));
        }
    }
}
