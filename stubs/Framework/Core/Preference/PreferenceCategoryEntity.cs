// Host stand-in: a category of preferences.
using System;

namespace Melmedex.Core.Preference
{
    public class PreferenceCategoryEntity
    {
        public PreferenceCategoryEntity(string name, string label, PreferenceCategoryEntity parent) { Name = name; Label = label; Parent = parent; }
        public string Name { get; private set; }
        public string Label { get; private set; }
        public PreferenceCategoryEntity Parent { get; private set; }
        /// <summary>Whether the category holds sub-categories rather than preferences.</summary>
        public bool IsBranch { get; set; }
    }
}
