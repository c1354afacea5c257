/*
 * Exercises the Engineering Data add-in's migration handlers through the shared host from
 * EngineeringDataHost. Some tests save a project, edit the saved XML so it looks older by removing
 * one handler's name from the applied-migrations list (and, where needed, reshaping a stored
 * value), then reopen it and read the migrated result back through commands. The others fetch a
 * single handler from the host's MigrationManager and call it directly, either on a script command
 * description or on a hand-built StorageObject container. Open replaces the current project, so
 * references taken before an Open are looked up again afterwards.
 */
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using System.Xml.Linq;
using Melmedex.Core.Commands;
using Melmedex.Core.Persistence;
using Melmedex.Core.Persistence.Migration;
using Xunit;

namespace EngineeringData.Tests
{
    /// <summary>A project stored before a migration handler existed is migrated when opened.</summary>
    public class MigrationTests
    {
        /// <summary>
        /// Pairs the flat argument list into a name-to-value dictionary: Invoke("GetMaterial",
        /// "Container", c, "Name", "X") sends {Container: c, Name: "X"}. Names must sit at even
        /// positions; an odd count throws on args[i + 1], and a repeated name keeps its last value.
        /// </summary>
        static object Invoke(string name, params object[] args)
        {
            var d = new Dictionary<string, object>();
            for (int i = 0; i < args.Length; i += 2) d[(string)args[i]] = args[i + 1];
            return EngineeringDataHost.Invoke(name, d);
        }

        /// <summary>
        /// Matches on the end of the full type name, so "X+ScriptHandler" finds the ScriptHandler
        /// class nested in X. Single throws when no handler or more than one matches, which fails
        /// the test rather than picking one at random.
        /// </summary>
        static T Handler<T>(string name)
        {
            return EngineeringDataHost.App.MigrationManager.Handlers.OfType<T>().Single(h => h.GetType().FullName.EndsWith("." + name));
        }

        [Fact]
        public void OlderProjectIsMigratedWhenOpened()
        {
            var file = Path.Combine(EngineeringDataHost.NewDirectory("ed-migrate"), "project.xml");
            var system = Invoke("CreateSystemFromTemplate", "TemplateName", "EngData");
            var container = Invoke("GetContainerForSystemComponent", "System", system, "ComponentName", "Engineering Data");
            var alloy = Invoke("CreateMaterial", "EngDataContainer", container, "Name", "Old Alloy");
            // Save writes the project, including its applied-migrations list, to the XML file that
            // is edited below.
            Invoke("Save", "FilePath", file);
            // make it a project stored before 20.2: the material's name in its source entry with spaces around it
            const string handler = "Melmedex.EngineeringData.Commands.Addin.RemoveWhiteSpacesFromMaterialName";
            var doc = XDocument.Load(file);
            var applied = doc.Root.Elements("value").Single(v => (string)v.Attribute("key") == "applied-migrations");
            // Dropping only this handler's name makes the next Open treat the project as still
            // needing it; the other names stay, so the other handlers are not run again.
            applied.Value = string.Join("\n", applied.Value.Split('\n').Where(n => n != handler));
            var sources = doc.Descendants("value").Last(v => (string)v.Attribute("key") == "Source_DataObject" && v.Value.Contains("Old Alloy::"));
            // Only entries starting with "Old Alloy::" change: "Old Alloy::abc::x" becomes " Old
            // Alloy ::abc::Alloy 1998", keeping the field after the first "::" and appending the
            // name in source; all other entries pass through as they are.
            var entries = sources.Value.Split('\n').Select(e => !e.StartsWith("Old Alloy::") ? e
                : " Old Alloy ::" + e.Split(new[] { "::" }, System.StringSplitOptions.None)[1] + "::Alloy 1998").ToArray();
            sources.Value = string.Join("\n", entries);
            doc.Save(file);
            // Open replaces the project, so the container and material are fetched again instead
            // of reusing the references taken before the save.
            Invoke("Open", "FilePath", file);
            container = Invoke("GetContainerForSystemComponent", "System", system, "ComponentName", "Engineering Data");
            alloy = Invoke("GetMaterial", "Container", container, "Name", "Old Alloy");
            // the trimmed entry finds the material again and gives it its name in the source
            Assert.Equal("Alloy 1998", Invoke("GetEntityProperty", "Entity", alloy, "PropertyName", "NameInSource"));
        }

        [Fact]
        public void MigratingAnOlderProjectLeavesTheNextProjectAlone()
        {
            var dir = EngineeringDataHost.NewDirectory("ed-migrate-next");
            var library = Path.Combine(dir, "library.xml");
            const string model = "Kinematic Hardening w/ Static Recovery";
            // One material, "Recovery Alloy", whose only property is the kinematic hardening
            // model, declared in the file's metadata under the same name.
            File.WriteAllText(library, "<EngineeringData version=\"3.1\"><Materials><MatML_Doc><Material><BulkDetails><Name>Recovery Alloy</Name>" +
                "<PropertyData property=\"pr0\"><Data format=\"string\">" + model + "</Data></PropertyData></BulkDetails></Material>" +
                "<Metadata><PropertyDetails id=\"pr0\"><Name>" + model + "</Name></PropertyDetails></Metadata></MatML_Doc></Materials></EngineeringData>");
            var system = Invoke("CreateSystemFromTemplate", "TemplateName", "EngData");
            Invoke("ReadMaterials", "Container", Invoke("GetContainerForSystemComponent", "System", system, "ComponentName", "Engineering Data"), "Source", library);
            var current = Path.Combine(dir, "current.xml");
            var older = Path.Combine(dir, "older.xml");
            // Both files are saved from the same state; only the second one is edited, so any
            // difference after opening comes from the migration alone.
            Invoke("Save", "FilePath", current);
            Invoke("Save", "FilePath", older);
            // make the second one a project stored before the model had reference units
            const string handler = "Melmedex.EngineeringData.Commands.Addin.AddReferenceUnitsToKinematicHardeningStaticRecovery";
            var doc = XDocument.Load(older);
            var applied = doc.Root.Elements("value").Single(v => (string)v.Attribute("key") == "applied-migrations");
            applied.Value = string.Join("\n", applied.Value.Split('\n').Where(n => n != handler));
            doc.Save(older);
            // The lookup chain runs again on each call, so it reads the property from whichever
            // project is open at that moment.
            System.Func<bool> suppressed = () => (bool)Invoke("IsEntitySuppressed", "Entity", Invoke("GetMaterialProperty", "Material",
                Invoke("GetMaterial", "Container", Invoke("GetContainerForSystemComponent", "System", system, "ComponentName", "Engineering Data"), "Name", "Recovery Alloy"), "Name", model));
            Invoke("Open", "FilePath", older);
            Assert.True(suppressed());
            // the project opened next needs no migration: its model stays as it was saved
            Invoke("Open", "FilePath", current);
            Assert.False(suppressed());
        }

        /// <summary>
        /// Only the CreatePropertyDataVariable call follows SetScriptVersion('17.0'), so it is the
        /// one call routed through the journal migration; the assert binds the returned reference
        /// in the current project and reads the Field Units qualifier of the adapted variable.
        /// </summary>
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

        [Fact]
        public void OlderJournalsCallsAreMigratedWithWhatTheyPass()
        {
            var context = EngineeringDataHost.App.RootContext;
            // an Alternating Stress property created without a definition becomes an S-N Curve one
            var call = Handler<IScriptCommandMigrationHandler>("ConvertAlternatingStressToSNCurve+ScriptHandler").MigrateCommand(
                new CommandInvokeInfo("EngData.CreateMaterialProperty", null, new Dictionary<string, object> { { "Name", "Alternating Stress" } }, null), context);
            Assert.Equal("EngData.CreateMaterialPropertyToMigrateToSNCurve", call.CommandName);
            Assert.Equal("S-N Curve", call.NamedArguments["Name"]);
            // every transverse shear variable of a tabular-data call gets its new name, not only the first
            var args = new ArgumentDictionary { { "SheetName", "Transverse Shear and Membrane Stiffness" }, { "Variables", new List<string> { "Transverse Shear XY", "Transverse Shear XZ" } } };
            // Argument-value handlers receive the arguments as an ArgumentDictionary and hand back
            // an info whose dictionary carries the changed values.
            var info = Handler<IScriptCommandArgumentValueMigrationHandler>("MigrationHandler_19_0_0_97+ScriptHandler").MigrateCommandArgumentValue(
                new CommandInvokeArgumentInfo("SetTabularData", args, null), context);
            Assert.Equal(new[] { "Shear Modulus XY", "Shear Modulus XZ" }, (IEnumerable<string>)info.ArgumentDictionary["Variables"]);
        }

        [Fact]
        public void AnEmptyEntityMapIsWrittenBackEmpty()
        {
            // Each listed handler gets its own fresh container whose map is an empty string, and
            // each must write the empty string back unchanged.
            foreach (var name in new[] { "16_0_0_311", "16_0_0_358", "16_0_0_382", "17_0_0_50", "17_0_0_85", "17_0_0_166", "17_0_0_217", "17_0_0_245" })
            {
                var container = new StorageObject("Container", "ENGD");
                container.WriteString("container-type", "Melmedex.EngineeringData.Commands.Addin:Engineering Data");
                container.WriteString("AdaptedEntityMap", "");
                // Visit runs on the container object alone, with null passed as its second
                // argument.
                Handler<MigrationHandlerBase>("MigrationHandler_" + name).Visit(container, null);
                Assert.Equal("", container.ReadString("AdaptedEntityMap"));
            }
        }

        [Fact]
        public void FieldVariableValuesMigrateTheSameUnderACommaDecimalCulture()
        {
            var container = new StorageObject("Container", "ENGD");
            container.WriteString("container-type", "Melmedex.EngineeringData.Commands.Addin:Engineering Data");
            // One map entry: bracketed tags for type, material, property, table and variable, the
            // qualifiers as name%:%:value pairs separated by %$%$, then "::" and the stored
            // identifier.
            container.WriteString("AdaptedEntityMap", "[typ]MaterialVariable[/typ][mat]Alloy[/mat][prp]Density[/prp][tbl]Density[/tbl][var]Temperature[qual]Field Variable%:%:Temperature" +
                "%$%$Default Data%:%:22.5%$%$Field Units%:%:K%$%$Upper Limit%:%:1000.5%$%$Lower Limit%:%:Program Controlled[/qual][/var]::/ENGD/MaterialVariable:Temperature#1");
            var culture = Thread.CurrentThread.CurrentCulture;
            // Under de-DE the comma is the decimal separator and the dot groups digits, so a
            // culture-sensitive parse would turn "22.5" into 225 and "1000.5" into 10005; the
            // finally block restores the thread's culture even if the handler throws.
            Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");
            try { Handler<MigrationHandlerBase>("MigrationHandler_19_0_0_44+ProjectHandler").Visit(container, null); }
            finally { Thread.CurrentThread.CurrentCulture = culture; }
            // the stored values are invariant: a dot is their decimal point, not a group separator
            var map = container.ReadString("AdaptedEntityMap");
            Assert.Contains("Default Data%:%:22.5%$%$", map);
            Assert.Contains("Upper Limit%:%:1000.5%$%$", map);
        }
    }
}
