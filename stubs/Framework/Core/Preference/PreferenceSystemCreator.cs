// Host stand-in: builds a preference system (categories of preferences with their specs) and
// exports it as an XML file named after the system.
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Linq;

namespace Melmedex.Core.Preference
{
    public class PreferenceSystemCreator : IDisposable
    {
        private readonly List<PreferenceCategory> _categories = new List<PreferenceCategory>();
        public string Name { get; private set; }

        public PreferenceSystemCreator(string name) { Name = name; }

        public PreferenceCategory AddCategory(PreferenceCategory parent, string name, string label)
        {
            var category = new PreferenceCategory(parent, name, label);
            _categories.Add(category);
            return category;
        }

        public void AddPreference(PreferenceCategory category, string name, string label, object spec)
        {
            category.Preferences.Add(new KeyValuePair<string, object>(name, spec));
        }

        /// <summary>Writes the system to &lt;directory&gt;/&lt;Name&gt;.xml.</summary>
        public void Export(string directory)
        {
            var root = new XElement("PreferenceSystem", new XAttribute("Name", Name));
            foreach (var c in _categories)
            {
                var e = new XElement("Category", new XAttribute("Name", c.Name), new XAttribute("Label", c.Label ?? ""),
                    new XAttribute("Parent", c.Parent == null ? "" : c.Parent.Name), new XAttribute("IsBranch", c.IsBranch));
                foreach (var p in c.Preferences)
                    e.Add(new XElement("Preference", new XAttribute("Name", p.Key), new XAttribute("Spec", p.Value == null ? "" : p.Value.GetType().Name)));
                root.Add(e);
            }
            root.Save(Path.Combine(directory, Name + ".xml"));
        }

        public void Dispose() { }
    }
}
