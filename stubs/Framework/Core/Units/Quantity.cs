// Host stand-in: values with units ("16.0 [degree]") and conversion between the units the add-ins name.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;

namespace Melmedex.Core.Units
{
    [Serializable]
    public partial class Quantity : IComparable<Quantity>
    {
        public Quantity(double value, string unit) { Value = value; Unit = unit ?? ""; }
        public Quantity(double value) : this(value, "") { }

        /// <summary>Reads "value [unit]" or a plain number.</summary>
        public Quantity(string text)
        {
            var match = Regex.Match(text ?? "", @"^\s*(\S+)\s*(?:\[(.*)\])?\s*$");
            if (!match.Success) throw new FormatException("Not a quantity: '" + text + "'.");
            Value = double.Parse(match.Groups[1].Value, CultureInfo.InvariantCulture);
            Unit = match.Groups[2].Value.Trim();
        }

        public double Value { get; set; }
        public string Unit { get; private set; }
        public bool HasUnit { get { return !string.IsNullOrEmpty(Unit); } }

        public static Quantity Parse(string text) { return new Quantity(text); }

        public double GetConvertedValue(string unit) { return UnitsManager.ConvertUnit(Value, Unit, unit); }

        public Quantity ConvertUnit(string unit) { return new Quantity(GetConvertedValue(unit), unit); }

        public int CompareTo(Quantity other) { return Value.CompareTo(other.GetConvertedValue(Unit)); }

        public override string ToString()
        {
            var value = Value.ToString("R", CultureInfo.InvariantCulture);
            return HasUnit ? value + " [" + Unit + "]" : value;
        }

        public override bool Equals(object obj) { return obj is Quantity q && q.Unit == Unit && q.Value.Equals(Value); }
        public override int GetHashCode() { return Value.GetHashCode() ^ Unit.GetHashCode(); }
    }

    /// <summary>Unit conversion: each unit is a factor (and for temperatures an offset) on SI base dimensions.</summary>
    public static partial class UnitsManager
    {
        private sealed class UnitDef
        {
            public double Factor, Offset;
            public int[] Dims; // m kg s K A mol rad
            public UnitDef(double factor, params int[] dims) { Factor = factor; Dims = dims; }
        }

        private static readonly Dictionary<string, UnitDef> Units = new Dictionary<string, UnitDef>(StringComparer.Ordinal);

        private static void U(string names, double factor, params int[] dims)
        {
            foreach (var name in names.Split(','))
                Units[name] = new UnitDef(factor, dims.Concat(new int[7 - dims.Length]).ToArray());
        }

        static UnitsManager()
        {
            U("m", 1, 1); U("mm", 1e-3, 1); U("cm", 1e-2, 1); U("km", 1e3, 1); U("um,micron", 1e-6, 1); U("in", 0.0254, 1); U("ft", 0.3048, 1);
            U("kg", 1, 0, 1); U("g", 1e-3, 0, 1); U("t,tonne", 1e3, 0, 1); U("lbm", 0.45359237, 0, 1);
            U("s", 1, 0, 0, 1); U("ms", 1e-3, 0, 0, 1); U("min", 60, 0, 0, 1); U("h,hr", 3600, 0, 0, 1); U("day", 86400, 0, 0, 1);
            U("K,R", 1, 0, 0, 0, 1); U("A", 1, 0, 0, 0, 0, 1); U("mol", 1, 0, 0, 0, 0, 0, 1); U("kmol", 1e3, 0, 0, 0, 0, 0, 1);
            U("rad,radian", 1, 0, 0, 0, 0, 0, 0, 1); U("degree,deg", Math.PI / 180, 0, 0, 0, 0, 0, 0, 1); U("rev", 2 * Math.PI, 0, 0, 0, 0, 0, 0, 1);
            U("RPM,rpm", 2 * Math.PI / 60, 0, 0, -1, 0, 0, 0, 1); U("Hz", 1, 0, 0, -1);
            U("N", 1, 1, 1, -2); U("kN", 1e3, 1, 1, -2); U("lbf", 4.4482216152605, 1, 1, -2);
            U("Pa", 1, -1, 1, -2); U("kPa", 1e3, -1, 1, -2); U("MPa", 1e6, -1, 1, -2); U("GPa", 1e9, -1, 1, -2); U("bar", 1e5, -1, 1, -2);
            U("atm", 101325, -1, 1, -2); U("psi", 6894.757293168, -1, 1, -2);
            U("J", 1, 2, 1, -2); U("kJ", 1e3, 2, 1, -2); U("ftlb", 1.3558179483314, 2, 1, -2);
            U("W", 1, 2, 1, -3); U("kW", 1e3, 2, 1, -3); U("MW", 1e6, 2, 1, -3); U("HP,hp", 745.69987158227, 2, 1, -3);
            U("l,L", 1e-3, 3); U("V", 1, 2, 1, -3, 0, -1);
            Units["C"] = new UnitDef(1, 0, 0, 0, 1, 0, 0, 0) { Offset = 273.15 };
            Units["F"] = new UnitDef(5.0 / 9, 0, 0, 0, 1, 0, 0, 0) { Offset = 459.67 * 5.0 / 9 };
        }

        /// <summary>Factor to SI, offset, and dimensions of a unit expression such as "kg m^-3" or "rev min^-1".</summary>
        private static UnitDef Resolve(string unit)
        {
            var terms = (unit ?? "").Split(new[] { ' ', '*' }, StringSplitOptions.RemoveEmptyEntries);
            if (terms.Length == 1 && Units.ContainsKey(terms[0]) && Units[terms[0]].Offset != 0) return Units[terms[0]];
            var result = new UnitDef(1, new int[7]);
            foreach (var term in terms)
            {
                var parts = term.Split('^');
                var bare = parts.Length == 1 && !Units.ContainsKey(term) ? System.Text.RegularExpressions.Regex.Match(term, @"^(\D+?)(-?\d+)$") : null;
                if (bare != null && bare.Success) parts = new[] { bare.Groups[1].Value, bare.Groups[2].Value };
                UnitDef def;
                if (!Units.TryGetValue(parts[0], out def)) throw new ArgumentException("Unknown unit '" + parts[0] + "' in '" + unit + "'.");
                int power = parts.Length > 1 ? int.Parse(parts[1], CultureInfo.InvariantCulture) : 1;
                result.Factor *= Math.Pow(def.Factor, power);
                for (int i = 0; i < 7; i++) result.Dims[i] += def.Dims[i] * power;
            }
            return result;
        }

        public static bool IsValidUnit(string unit)
        {
            try { Resolve(unit); return true; } catch (ArgumentException) { return false; }
        }

        public static double ConvertUnit(double value, string fromUnit, string toUnit)
        {
            if (fromUnit == toUnit || string.IsNullOrEmpty(toUnit)) return value;
            var from = Resolve(fromUnit);
            var to = Resolve(toUnit);
            if (!from.Dims.SequenceEqual(to.Dims))
                throw new ArgumentException(string.Format("Cannot convert [{0}] to [{1}].", fromUnit, toUnit));
            return (value * from.Factor + from.Offset - to.Offset) / to.Factor;
        }
    }
}
