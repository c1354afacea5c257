// Host stand-in: members part 002 calls.
using System.Collections.ObjectModel;

namespace Melmedex.Core.Units
{
    public static partial class UnitsManager
    {
        public static bool IsValidQuantityName(string quantityName) { return Melmedex.Units.UnitSystems.IsQuantity(quantityName); }
        public static ReadOnlyCollection<string> GetQuantityNamesForUnit(string unit) { return Melmedex.Units.UnitSystems.QuantitiesOfUnit(unit); }
    }

    public partial class Quantity
    {
        public Quantity ConvertToUnitSystem(string unitSystem, string quantityName)
        {
            string unit = UnitsManager.GetQuantityUnitForUnitSystem(unitSystem, quantityName);
            return string.IsNullOrEmpty(unit) ? this : ConvertUnit(unit);
        }
    }
}
