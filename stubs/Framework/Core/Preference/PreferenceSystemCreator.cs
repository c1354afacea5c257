// Host stand-in: builds a preference system: categories and preferences with defaults.
using System;
using System.Collections.Generic;

namespace Melmedex.Core.Preference
{
    public class PreferenceSystemCreator
    {
        public List<PreferenceCategoryEntity> Categories { get; } = new List<PreferenceCategoryEntity>();
        public Dictionary<string, object> Defaults { get; } = new Dictionary<string, object>();
        public PreferenceCategoryEntity AddCategory(PreferenceCategoryEntity parent, string name, string label)
        {
            var c = new PreferenceCategoryEntity(name, label, parent);
            Categories.Add(c);
            return c;
        }
        public void AddPreference(PreferenceCategoryEntity category, string name, string label, Melmedex.Core.DataSpecs.SpecAttribute spec, string[] contextInfo)
        {
            var b = spec as Melmedex.Core.DataSpecs.BooleanSpec;
            Defaults[name] = b == null ? null : (object)b.Default;
        }
    }
}
