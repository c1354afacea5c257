// Host stand-in: a category of a preference system under construction.
using System.Collections.Generic;

namespace Melmedex.Core.Preference
{
    public class PreferenceCategory
    {
        public PreferenceCategory(PreferenceCategory parent, string name, string label) { Parent = parent; Name = name; Label = label; }
        public PreferenceCategory Parent { get; private set; }
        public string Name { get; private set; }
        public string Label { get; private set; }
        public bool IsBranch { get; set; }
        public List<KeyValuePair<string, object>> Preferences { get; } = new List<KeyValuePair<string, object>>();
    }
}
