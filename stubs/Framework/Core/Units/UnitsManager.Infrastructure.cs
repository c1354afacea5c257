// Host stand-in: members part 001 calls: the unit systems and the unit each gives a quantity.
using System.Collections.Generic;

namespace Melmedex.Core.Units
{
    public static partial class UnitsManager
    {
        private static readonly Dictionary<string, Dictionary<string, string>> unitSystems = new Dictionary<string, Dictionary<string, string>>
        {
            { "SI", new Dictionary<string, string> { { "Length", "m" }, { "Mass", "kg" }, { "Time", "s" }, { "Temperature", "K" }, { "Angle", "rad" }, { "Current", "A" }, { "Amount of Substance", "mol" }, { "Luminous Intensity", "cd" } } },
            { "MKS_STANDARD", new Dictionary<string, string> { { "Length", "m" }, { "Mass", "kg" }, { "Time", "s" }, { "Temperature", "K" }, { "Angle", "rad" }, { "Current", "A" }, { "Amount of Substance", "mol" }, { "Luminous Intensity", "cd" } } },
        };

        public static IEnumerable<string> GetUnitSystemNames() { return unitSystems.Keys; }

        public static string GetQuantityUnitForUnitSystem(string unitSystemName, string quantityName)
        {
            Dictionary<string, string> units;
            string unit;
            return unitSystems.TryGetValue(unitSystemName, out units) && units.TryGetValue(quantityName, out unit) ? unit : Melmedex.Units.UnitSystems.GetUnit(unitSystemName, quantityName);
        }
    }
}
