using System;
using System.Collections.Generic;

using Melmedex.Core.Units;
using System.Reflection;

namespace Melmedex.Addins.Infrastructure.Utilities
{
    /// <summary>
    /// Class that maps the framework Quantity Names to corresponding wbu quantities irrespective of the case.
    /// This is to ensure backward compatibility between the wbu flavours that differ on the case of the mechancial quantity names. 
    /// </summary>
    public sealed class MelmedexWbuToFrameworkCaseInsensitiveQuantityNameConverter
    {
        /// <summary>
        /// Keys are upper-cased field names, so "Length" and "LENGTH" map to the same entry.
        /// </summary>
        Dictionary<string, string> frameworkQuantities = new Dictionary<string, string>();
        public MelmedexWbuToFrameworkCaseInsensitiveQuantityNameConverter()
        {
            // Reads every public static field of QuantityNames; two names that differ only in case
            // would make Add throw.
            foreach (FieldInfo field in typeof(QuantityNames).GetFields())
            {
                // The fields are static, so the argument given to GetValue is ignored.
                frameworkQuantities.Add(field.Name.ToUpperInvariant(), field.GetValue(string.Empty).ToString());
            }
        }

        /// <summary>
        /// Gets the framework quantity name corresponding to the melmedex wbu quantity provided
        /// </summary>
        /// <param name="melmedexWbuQuantity">Quantity defined in Melmedex.Core.Units</param>
        /// <returns>Framework Quantity Name if exixts, empty string otherwise</returns>
        public string GetFrameworkQuantity(string melmedexWbuQuantity)
        {
            // An unknown name gives an empty string, not null; a null argument throws.
            if (frameworkQuantities.ContainsKey(melmedexWbuQuantity.ToUpperInvariant()))
            {
                return frameworkQuantities[melmedexWbuQuantity.ToUpperInvariant()];
            }
            return string.Empty;
        }
    }
}
