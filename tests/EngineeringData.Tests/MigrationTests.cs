using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Xunit;

namespace EngineeringData.Tests
{
    /// <summary>Job 16: a project stored before a migration handler existed is migrated when opened.</summary>
    public class MigrationTests
    {
        static object Invoke(string name, params object[] args)
        {
            var d = new Dictionary<string, object>();
            for (int i = 0; i < args.Length; i += 2) d[(string)args[i]] = args[i + 1];
            return EngineeringDataHost.Invoke(name, d);
        }

        [Fact]
        public void OlderProjectIsMigratedWhenOpened()
        {
            var file = Path.Combine(EngineeringDataHost.NewDirectory("ed-migrate"), "project.xml");
            var system = Invoke("CreateSystemFromTemplate", "TemplateName", "EngData");
            var container = Invoke("GetContainerForSystemComponent", "System", system, "ComponentName", "Engineering Data");
            var alloy = Invoke("CreateMaterial", "EngDataContainer", container, "Name", "Old Alloy");
            Invoke("Save", "FilePath", file);
            // make it a project stored before 20.2: the material's name in its source entry with spaces around it
            const string handler = "Melmedex.EngineeringData.Commands.Addin.RemoveWhiteSpacesFromMaterialName";
            var doc = XDocument.Load(file);
            var applied = doc.Root.Elements("value").Single(v => (string)v.Attribute("key") == "applied-migrations");
            applied.Value = string.Join("\n", applied.Value.Split('\n').Where(n => n != handler));
            var sources = doc.Descendants("value").Last(v => (string)v.Attribute("key") == "Source_DataObject" && v.Value.Contains("Old Alloy::"));
            var entries = sources.Value.Split('\n').Select(e => !e.StartsWith("Old Alloy::") ? e
                : " Old Alloy ::" + e.Split(new[] { "::" }, System.StringSplitOptions.None)[1] + "::Alloy 1998").ToArray();
            sources.Value = string.Join("\n", entries);
            doc.Save(file);
            Invoke("Open", "FilePath", file);
            container = Invoke("GetContainerForSystemComponent", "System", system, "ComponentName", "Engineering Data");
            alloy = Invoke("GetMaterial", "Container", container, "Name", "Old Alloy");
            // the trimmed entry finds the material again and gives it its name in the source
            Assert.Equal("Alloy 1998", Invoke("GetEntityProperty", "Entity", alloy, "PropertyName", "NameInSource"));
        }

        [Fact]
        public void OlderJournalHasItsCallsMigrated()
        {
            // a 17.0 journal's temperature field variable gets the default data and units later versions give it
            EngineeringDataHost.Run(EngineeringDataHost.Prologue +
                "import clr\nclr.AddReference('Melmedex.Framework')\nfrom Melmedex.Framework import HostApplication\n" +
                "d = GetMaterialPropertyData(MaterialProperty=CreateMaterialProperty(Material=CreateMaterial(EngDataContainer=container, Name='Script Alloy'), Name='Density'), Name='Density')\n" +
                "SetScriptVersion(Version='17.0')\n" +
                "v = CreatePropertyDataVariable(PropertyData=d, Name='Temperature', CustomData={'Independent': 'True'}, Qualifiers={'Field Variable': 'Temperature'})\n" +
                "assert HostApplication.Current.Project.TryBind(v).AdaptedObject.QualifierColl.GetByName('Field Units').Qualification == 'C'\n");
        }
    }
}