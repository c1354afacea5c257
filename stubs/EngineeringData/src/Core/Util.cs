// Engineering Data stand-in: general helpers (string encoding, numbering, config file paths, units).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Xml;

namespace Melmedex.EngineeringData.Core
{
    public static class Util
    {
        public const double UndefinedValue = double.MaxValue;

        public static bool IsUndefinedValue(double value) => value == UndefinedValue || double.IsNaN(value);

        public static bool DBL_Equal(double a, double b) => a == b || Math.Abs(a - b) <= 1e-12 * Math.Max(Math.Abs(a), Math.Abs(b));

        /// <summary>Install folder: the folder of this assembly.</summary>
        public static string InstallDir => Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);

        /// <summary>A path that does not exist as given is taken relative to the install folder.</summary>
        public static string CheckAbsoluteFilePath(string path)
        {
            if (string.IsNullOrEmpty(path) || Path.IsPathRooted(path) && File.Exists(path)) return path;
            return Path.GetFullPath(Path.Combine(InstallDir, path));
        }

        /// <summary>A relative path is resolved against the given folder below the install folder.</summary>
        public static string CheckRelativeFilePath(string path, string relativeDir)
        {
            if (string.IsNullOrEmpty(path) || Path.IsPathRooted(path)) return path;
            string beside = Path.Combine(InstallDir, path);
            return File.Exists(beside) ? beside : Path.GetFullPath(Path.Combine(InstallDir, relativeDir ?? string.Empty, path));
        }

        /// <summary>The child nodes of the given name whose "enabled" attribute is not false.</summary>
        public static List<XmlNode> GetEnabledFiles(string nodeName, XmlNode parent)
        {
            var list = new List<XmlNode>();
            if (parent == null) return list;
            foreach (XmlNode n in parent.SelectNodes(nodeName))
                if (n.Attributes?["enabled"] == null || n.Attributes["enabled"].Value != "false") list.Add(n);
            return list;
        }

        /// <summary>The numbering format appended to repeated names, "#" standing for the number.</summary>
        public static string GetAppendFormat() => " #";

        /// <summary>The append format to number repeated tables with: the given one, else " #".</summary>
        public static string GetAppendFormat(string append, ref bool resetCount) { resetCount = false; return (string.IsNullOrEmpty(append) ? " #" : append).Replace("#", "{0}"); }

        /// <summary>
        /// Strips a trailing number written in the append format (" #" for "Steel 2"); the number goes to numbering.
        /// A name without such a suffix comes back unchanged with an empty numbering.
        /// </summary>
        public static string GetTrimmedString(string name, string appendFormat, out string numbering)
        {
            numbering = string.Empty;
            if (string.IsNullOrEmpty(name)) return name ?? string.Empty;
            string fmt = (string.IsNullOrEmpty(appendFormat) ? " #" : appendFormat).Replace("{0}", "#");
            int hash = fmt.IndexOf('#');
            string prefix = hash < 0 ? fmt : fmt.Substring(0, hash), suffix = hash < 0 ? string.Empty : fmt.Substring(hash + 1);
            Match m = Regex.Match(name, "^(.*)" + Regex.Escape(prefix) + "([0-9]+)" + Regex.Escape(suffix) + "$");
            if (!m.Success) return name;
            numbering = m.Groups[2].Value;
            return m.Groups[1].Value;
        }

        /// <summary>Escapes the tag brackets of stored entity strings; separators such as "%:%:" and "%$%$" pass
        /// through, and encoding twice gives the same text as encoding once.</summary>
        public static class Separator
        {
            public static string EncodeString(string s)
            {
                if (s == null) return string.Empty;
                return s.Replace("[", "&lb;").Replace("]", "&rb;");
            }

            public static string DecodeString(string s)
            {
                if (s == null) return string.Empty;
                return s.Replace("&rb;", "]").Replace("&lb;", "[");
            }
        }

        /// <summary>Quantities, units and unit systems the material data uses, with real conversion factors.</summary>
        public static class UnitsManagerWrapper
        {
            // (quantity, unit, factor to SI, offset to SI); a unit may serve several quantities (Pa: Stress and Pressure)
            static readonly List<Tuple<string, string, double, double>> Units = new List<Tuple<string, string, double, double>>();
            static readonly Dictionary<string, Dictionary<string, string>> Systems = new Dictionary<string, Dictionary<string, string>>();

            static void U(string q, string unit, double f, double o = 0) { Units.Add(Tuple.Create(q, unit, f, o)); }

            static UnitsManagerWrapper()
            {
                U("Stress", "Pa", 1); U("Stress", "MPa", 1e6); U("Stress", "GPa", 1e9); U("Stress", "kPa", 1e3); U("Stress", "psi", 6894.757293168); U("Stress", "bar", 1e5);
                U("Pressure", "Pa", 1); U("Pressure", "MPa", 1e6);
                U("Density", "kg m^-3", 1); U("Density", "g cm^-3", 1000); U("Density", "tonne mm^-3", 1e12); U("Density", "lbm in^-3", 27679.9047);
                U("Temperature", "K", 1); U("Temperature", "C", 1, 273.15); U("Temperature", "F", 5.0 / 9, 459.67 * 5 / 9); U("Temperature", "R", 5.0 / 9);
                U("Length", "m", 1); U("Length", "mm", 1e-3); U("Length", "cm", 1e-2); U("Length", "um", 1e-6); U("Length", "in", 0.0254); U("Length", "ft", 0.3048);
                U("Time", "s", 1); U("Mass", "kg", 1); U("Mass", "g", 1e-3); U("Mass", "tonne", 1000);
                U("Force", "N", 1);
                U("Specific Heat", "J kg^-1 K^-1", 1); U("Specific Heat", "J kg^-1 C^-1", 1); U("Specific Heat", "mJ tonne^-1 K^-1", 1e-9);
                U("Thermal Conductivity", "W m^-1 K^-1", 1); U("Thermal Conductivity", "W m^-1 C^-1", 1); U("Thermal Conductivity", "W mm^-1 K^-1", 1000);
                U("Thermal Expansion", "K^-1", 1); U("Thermal Expansion", "C^-1", 1); U("Thermal Expansion", "F^-1", 1.8);
                U("Dynamic Viscosity", "Pa s", 1); U("Dynamic Viscosity", "kg m^-1 s^-1", 1);
                U("Electrical Resistivity", "ohm m", 1);
                U("Strain", "m m^-1", 1); U("Strain", "mm mm^-1", 1); U("Inverse Stress", "Pa^-1", 1); U("Inverse Stress", "MPa^-1", 1e-6);
                U("Dimensionless", "", 1);
                Systems["SI"] = Systems["DS_SOLV_MKS"] = new Dictionary<string, string> {
                    { "Stress", "Pa" }, { "Pressure", "Pa" }, { "Density", "kg m^-3" }, { "Temperature", "K" }, { "Length", "m" }, { "Time", "s" }, { "Mass", "kg" }, { "Force", "N" },
                    { "Specific Heat", "J kg^-1 K^-1" }, { "Thermal Conductivity", "W m^-1 K^-1" }, { "Thermal Expansion", "K^-1" }, { "Dynamic Viscosity", "Pa s" }, { "Electrical Resistivity", "ohm m" }, { "Strain", "m m^-1" }, { "Inverse Stress", "Pa^-1" }, { "Dimensionless", "" } };
                Systems["Metric (kg,m,s,°C,A,N,V)"] = new Dictionary<string, string>(Systems["SI"]) { ["Temperature"] = "C", ["Specific Heat"] = "J kg^-1 C^-1", ["Thermal Conductivity"] = "W m^-1 C^-1", ["Thermal Expansion"] = "C^-1" };
                Systems["Metric (tonne,mm,s,°C,mA,N,mV)"] = new Dictionary<string, string>(Systems["Metric (kg,m,s,°C,A,N,V)"]) { ["Stress"] = "MPa", ["Pressure"] = "MPa", ["Density"] = "tonne mm^-3", ["Length"] = "mm", ["Mass"] = "tonne", ["Specific Heat"] = "mJ tonne^-1 K^-1", ["Thermal Conductivity"] = "W mm^-1 K^-1", ["Strain"] = "mm mm^-1", ["Inverse Stress"] = "MPa^-1" };
            }

            public static List<string> GetUnitSystemNames() => Systems.Keys.ToList();
            public static bool IsValidQuantityName(string quantity) => !string.IsNullOrEmpty(quantity) && Units.Any(u => u.Item1 == quantity);
            public static bool IsValidQuantityUnit(string quantity, string unit) => unit != null && Units.Any(u => u.Item2 == unit && (u.Item1 == quantity || string.IsNullOrEmpty(quantity)));
            public static List<string> GetQuantityNamesForUnit(string unit) => Units.Where(u => u.Item2 == unit).Select(u => u.Item1).ToList();
            public static string GetUserUnitForQuantity(string quantity) => GetQuantityUnitForUnitSystem("SI", quantity);

            public static string GetQuantityUnitForUnitSystem(string unitSystem, string quantity)
            {
                if (quantity == null) return string.Empty;
                if (unitSystem != null && Systems.TryGetValue(unitSystem, out var sys) && sys.TryGetValue(quantity, out var unit)) return unit;
                return Systems["SI"].TryGetValue(quantity, out var si) ? si : string.Empty;
            }

            /// <summary>Converts a value between two units of one quantity; unknown or equal units leave it unchanged.</summary>
            public static double Convert(double value, string fromUnit, string toUnit)
            {
                if (fromUnit == toUnit || string.IsNullOrEmpty(toUnit) || string.IsNullOrEmpty(fromUnit)) return value;
                var f = Units.FirstOrDefault(u => u.Item2 == fromUnit); var t = Units.FirstOrDefault(u => u.Item2 == toUnit);
                if (f == null || t == null) return value;
                double si = value * f.Item3 + f.Item4;
                return (si - t.Item4) / t.Item3;
            }
        }
    }

    public static class DebugAssertHelper
    {
        public static void Assert(bool condition, string message = null) { if (!condition) System.Diagnostics.Trace.WriteLine("Assert: " + message); }
    }

    public enum EnumState { Noset, Invalidset, Valid }

    /// <summary>Field variables the product defines, by variable name to field unit quantity.</summary>
    public static class MaterialVariableTypeName
    {
        public static readonly Dictionary<string, string> DefinedFieldVariables = new Dictionary<string, string> { { "Temperature", "Temperature" } };
    }

    /// <summary>How a material compares with the one it was last compared to.</summary>
    public enum EnumEDChangedType { Identical, ItemOrderChanged, Changed }

    /// <summary>Records the stack of a call for diagnostics (written to the trace).</summary>
    public class StackFrameHelper
    {
        static readonly StackFrameHelper _instance = new StackFrameHelper();
        public static StackFrameHelper Instance() => _instance;
        public void Write(object subject = null) { System.Diagnostics.Trace.WriteLine("Stack at " + subject + ": " + Environment.StackTrace); }
    }

    /// <summary>Glossary of metadata texts by key, filled from the metadata files.</summary>
    public class MetaDataGlossary : Dictionary<string, string> { }

    /// <summary>The Engineering Data settings: the configuration file beside the assembly and the user's copy.</summary>
    public class Preference
    {
        static Preference _instance;
        XmlDocument _config, _user;
        public static Preference Instance => _instance ?? (_instance = new Preference());

        public string ConfigFile => Path.Combine(Util.InstallDir, "EngineeringData.config");
        public string UserConfigFile => Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "Melmedex", "EngineeringData.user.config");

        public XmlNode ConfigureRoot => (_config ?? (_config = Load(ConfigFile))).DocumentElement;
        public XmlNode UserConfigureRoot => (_user ?? (_user = Load(UserConfigFile))).DocumentElement;
        public XmlNode GetPreferredLanguageQueryConfigureRoot() => ConfigureRoot;

        public string Solver { get; set; } = string.Empty;
        public bool UseDefinitionMethodInName { get; set; }
        public bool EnableFilterForAnalysisSystem { get; set; } = true;

        static XmlDocument Load(string file)
        {
            var doc = new XmlDocument();
            if (File.Exists(file)) doc.Load(file); else doc.LoadXml("<EngineeringData/>");
            return doc;
        }

        public void Save()
        {
            if (_user == null) return;
            Directory.CreateDirectory(Path.GetDirectoryName(UserConfigFile));
            _user.Save(UserConfigFile);
        }
    }
}
