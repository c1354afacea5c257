// Host stand-in: the unit systems: the unit each quantity takes in each system.
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace Melmedex.Units
{
    public static class UnitSystems
    {
        private static readonly Dictionary<string, string> SI = new Dictionary<string, string>
        {
            { "Stress", "Pa" }, { "Inverse Stress", "Pa^-1" }, { "Strain", "m m^-1" }, { "Pressure", "Pa" }, { "Density", "kg m^-3" }, { "Temperature", "K" }, { "Length", "m" }, { "Time", "s" }, { "Mass", "kg" },
            { "Force", "N" }, { "Specific Heat", "J kg^-1 K^-1" }, { "Thermal Conductivity", "W m^-1 K^-1" }, { "Thermal Expansion", "K^-1" }, { "Dimensionless", "" },
            { "Solid Angle", "sr" }, { "Chemical Amount", "mol" }, { "Luminance", "cd" }
        };
        private static readonly Dictionary<string, Dictionary<string, string>> Systems = new Dictionary<string, Dictionary<string, string>>
        {
            { "SI", SI }, { "DS_SOLV_MKS", SI },
            { "Metric (kg,m,s,°C,A,N,V)", new Dictionary<string, string>(SI) { ["Temperature"] = "C", ["Thermal Expansion"] = "C^-1" } },
            { "Metric (tonne,mm,s,°C,mA,N,mV)", new Dictionary<string, string>(SI) { ["Temperature"] = "C", ["Stress"] = "MPa", ["Inverse Stress"] = "MPa^-1", ["Pressure"] = "MPa", ["Length"] = "mm", ["Density"] = "tonne mm^-3", ["Mass"] = "tonne", ["Thermal Expansion"] = "C^-1" } },
        };
        public static IEnumerable<string> Names { get { return Systems.Keys; } }
        public static string GetUnit(string system, string quantity)
        {
            Dictionary<string, string> s; string u;
            if (quantity == null) return string.Empty;
            if (system != null && Systems.TryGetValue(system, out s) && s.TryGetValue(quantity, out u)) return u;
            return SI.TryGetValue(quantity, out u) ? u : string.Empty;
        }
        public static bool IsQuantity(string quantity) { return quantity != null && SI.ContainsKey(quantity); }
        public static ReadOnlyCollection<string> QuantitiesOfUnit(string unit) { return SI.Where(p => p.Value == unit).Select(p => p.Key).ToList().AsReadOnly(); }
    }
}
