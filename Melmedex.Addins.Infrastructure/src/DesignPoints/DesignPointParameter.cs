/*
 * Holds one design point parameter as strings plus a parameter type, each property marked [Spec]
 * for the data spec system. The constructors with arguments fill the same properties; only the
 * longer one sets Description, so the shorter leaves it null.
 */
using System;
using Melmedex.Core.DataSpecs;

namespace Melmedex.Addins.Infrastructure.DesignPoints
{
    [TypeSpec]
    public class DesignPointParameter
    {
        [Spec]
        public string Key { get; set; }

        [Spec]
        public string Name { get; set; }

        [Spec]
        public string Value { get; set; }

        [Spec]
        public string Unit { get; set; }

        [Spec]
        public string Quantity { get; set; }

        [Spec]
        public string Description { get; set; }

        [Spec]
        public ParameterType Type { get; set; }

        /// <summary>
        /// Creates an empty parameter whose properties are filled through their setters.
        /// </summary>
        public DesignPointParameter() { }

        public DesignPointParameter(string key, string name, string value, string unit, string quantity, ParameterType type)
        {
            this.Key = key;
            this.Name = name;
            this.Value = value;
            this.Unit = unit;
            this.Quantity = quantity;
            this.Type = type;
        }

        /// <summary>
        /// Same as the six-argument constructor, with Description passed last.
        /// </summary>
        public DesignPointParameter(string key, string name, string value, string unit, string quantity, ParameterType type, string description)
        {
            this.Key = key;
            this.Name = name;
            this.Value = value;
            this.Unit = unit;
            this.Quantity = quantity;
            this.Description = description;
            this.Type = type;
        }
    }
}
