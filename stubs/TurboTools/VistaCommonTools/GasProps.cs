// Stand-in for the outside VistaCommonTools library: the gas property set the meanline cores
// and the Turbo Setup read. The positional list is the layout its callers build: R, gamma,
// viscosity model, kinematic viscosity, dynamic viscosity, then the real-gas data and the Cp
// polynomials (coefficient count, coefficients, exponents) that the ideal-gas model here reads.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Xml.Linq;

namespace Melmedex.TurboSystem.VistaCommonTools
{
    public class gasProps
    {
        public int Model { get; private set; }
        /// <summary>Gas constant in J kg^-1 K^-1.</summary>
        public float R { get; private set; }
        /// <summary>Ratio of specific heats at the reference state.</summary>
        public float Gamma { get; private set; }
        /// <summary>Dynamic viscosity in Pa s.</summary>
        public float Mu { get; private set; }
        public float MuUser { get { return Mu; } }
        /// <summary>Kinematic viscosity in m^2 s^-1.</summary>
        public float Nu { get; private set; }
        private readonly List<double> _cp = new List<double>(), _pow = new List<double>();

        public gasProps(int model, List<object> props)
        {
            Model = model;
            R = Convert.ToSingle(props[0], CultureInfo.InvariantCulture);
            Gamma = Convert.ToSingle(props[1], CultureInfo.InvariantCulture);
            Nu = Convert.ToSingle(props[3], CultureInfo.InvariantCulture);
            Mu = Convert.ToSingle(props[4], CultureInfo.InvariantCulture);
            if (props.Count > 13 && props[12] is List<double> cp && props[13] is List<double> pow)
            {
                _cp.AddRange(cp);
                _pow.AddRange(pow);
            }
        }

        /// <summary>Cp at temperature T (K): the low-range polynomial when it is given and
        /// positive there, else the constant ideal-gas value R gamma/(gamma-1).</summary>
        public double Cp(double T)
        {
            double cp = 0.0;
            for (int i = 0; i < _cp.Count && i < _pow.Count; i++)
                cp += _cp[i] * Math.Pow(T, _pow[i]);
            return cp > R ? cp : R * Gamma / (Gamma - 1.0);
        }

        /// <summary>Gamma at temperature T from Cp(T) and R.</summary>
        public double GammaAt(double T)
        {
            double cp = Cp(T);
            return cp / (cp - R);
        }

        /// <summary>Reads the materials file: Material elements with Name, R, Gamma, Mu and
        /// optional Nu attributes, each returned as a positional list in the caller layout.</summary>
        public static Dictionary<string, List<object>> ReadMaterials(string fileName)
        {
            var result = new Dictionary<string, List<object>>();
            foreach (var m in XDocument.Load(fileName).Root.Elements("Material"))
            {
                Func<string, float> f = a => m.Attribute(a) == null ? 0f : float.Parse(m.Attribute(a).Value, CultureInfo.InvariantCulture);
                result[m.Attribute("Name").Value] = new List<object> { f("R"), f("Gamma"), GasPropsTypes.ViscosityType.CONSTANT, f("Nu"), f("Mu") };
            }
            return result;
        }
    }
}
