using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Melmedex.EngineeringData.Commands.Deportment;
using Xunit;

namespace EngineeringData.Tests
{
    /// <summary>The preference file the add-in generates, and the toolbox categories read from the file the configuration names.</summary>
    public class PreferencesAndMetadataTests
    {
        [Fact]
        public void PreferenceFileAndToolboxCategories()
        {
            var dir = EngineeringDataHost.NewDirectory("ed-prefs");
            EngineeringDataHost.Invoke("GenerateEngDataPreferenceFile", new Dictionary<string, object> { { "ExportDirectory", dir } });
            var preferences = XDocument.Load(Path.Combine(dir, "EngDataPreferences.xml")).Descendants("Preference")
                .ToDictionary(p => (string)p.Attribute("name"), p => (string)p.Attribute("default"));
            Assert.Equal(new Dictionary<string, string> { { "EngData_FilterToolboxOnContext", "True" }, { "EngData_DisableDefaultMaterial", "False" }, { "EngData_ConsolidateMaterialsOnImport", "False" } }, preferences);

            // the categories are read once, when the add-in first loads its metadata (also after another project is opened)
            EngineeringDataHost.NewEngineeringDataContainer();
            var categories = DeportmentManager.Instance.GetCategories();
            Assert.Equal(new[] { "Physical Properties", "Linear Elastic", "Hyperelastic", "Thermal", "Strength" }, categories.Select(c => c.Name));
            Assert.Equal(new[] { "Experimental Stress Strain Data", "Hyperelastic Models" }, categories[2].SubCategories.Select(c => c.Name));
            var expansion = categories[0].Properties[1];
            Assert.Equal(new[] { "Coefficient of Thermal Expansion", "Secant", "Isotropic" }, new[] { expansion.Name, expansion.Method, expansion.Behavior });
            Assert.Equal("Number of Parameters::2", categories[2].SubCategories[1].Properties[1].QualifierColl);
            Assert.Equal(new[] { "Mechanical", "Thermal" }, DeportmentManager.Instance.GetCategory("Strength", "Thermal").Target);
            // toolbox order follows the file; a definition the file does not name sorts last
            Assert.Equal(10, DeportmentManager.Instance.GetDefinitionIndex("Specific Heat", "Constant Pressure", "", ""));
            Assert.Equal(9999, DeportmentManager.Instance.GetDefinitionIndex("Specific Heat", "Constant Volume", "", ""));
        }
    }
}
