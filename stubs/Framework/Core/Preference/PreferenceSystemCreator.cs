// Host stand-in: builds a preference system: categories and preferences with defaults.
using System;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using System.Collections.Generic;

namespace Melmedex.Core.Preference
{
    public class PreferenceSystemCreator : IDisposable
    {
        public PreferenceSystemCreator() { }
        public PreferenceSystemCreator(string systemName) { SystemName = systemName; }
        public string SystemName { get; private set; }
        public void Dispose() { }

        /// <summary>Writes the preference system (categories and preferences with their defaults) to "name.xml" in the folder.</summary>
        public string Export(string directory)
        {
            Directory.CreateDirectory(directory);
            string path = Path.Combine(directory, (SystemName ?? "Preferences") + ".xml");
            var root = new XElement("PreferenceSystem", new XAttribute("name", SystemName ?? string.Empty),
                Categories.Select(c => new XElement("Category", new XAttribute("name", c.Name), new XAttribute("label", c.Label ?? string.Empty),
                    Preferences.Where(p => p.Item1 == c).Select(p => new XElement("Preference", new XAttribute("name", p.Item2), new XAttribute("label", p.Item3 ?? string.Empty),
                        new XAttribute("default", Defaults[p.Item2] == null ? string.Empty : Defaults[p.Item2].ToString()))))));
            root.Save(path);
            return path;
        }

        private readonly List<Tuple<PreferenceCategoryEntity, string, string>> Preferences = new List<Tuple<PreferenceCategoryEntity, string, string>>();
        public List<PreferenceCategoryEntity> Categories { get; } = new List<PreferenceCategoryEntity>();
        public Dictionary<string, object> Defaults { get; } = new Dictionary<string, object>();
        public PreferenceCategoryEntity AddCategory(PreferenceCategoryEntity parent, string name, string label)
        {
            var c = new PreferenceCategoryEntity(name, label, parent);
            Categories.Add(c);
            return c;
        }
        public void AddPreference(PreferenceCategoryEntity category, string name, string label, Melmedex.Core.DataSpecs.SpecAttribute spec, string[] contextInfo = null)
        {
            Preferences.Add(Tuple.Create(category, name, label));
            var b = spec as Melmedex.Core.DataSpecs.BooleanSpec;
            Defaults[name] = b == null ? null : (object)b.Default;
        }
        public void AddPreference(PreferenceCategoryEntity category, string name, string label, Melmedex.Core.DataSpecs.DataSpec spec, string[] contextInfo = null)
        {
            Preferences.Add(Tuple.Create(category, name, label));
            Defaults[name] = (spec as Melmedex.Core.DataSpecs.OptionSpec)?.Default;
        }
    }
}
