/*
 * Tests MatML export and import through journals, then parses the written file with LINQ to XML to
 * check its contents independently of the add-in. The second test reads a file back into the
 * container that already holds its material and undoes that read.
 */
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Xunit;

namespace EngineeringData.Tests
{
    /// <summary>First steps of import and export: materials written to a MatML file and read from a library.</summary>
    public class ImportExportTests
    {
        [Fact]
        public void MaterialsAreWrittenAndRead()
        {
            var file = Path.Combine(EngineeringDataHost.NewDirectory("ed-export"), "export.xml");
            // The file is written before ReadMaterials adds Aluminum Alloy, so it holds only
            // Structural Steel. The system ImportEngineeringData makes is found by name through
            // GetAllSystemsQuery, taking the first match.
            EngineeringDataHost.Run(EngineeringDataHost.Prologue +
                "WriteMaterials(MaterialList=GetMaterials(Container=container), FilePath=r'" + file + "', Format='MatML31', UnitSystem='SI', OverwriteTarget=True)\n" +
                "ReadMaterials(Container=container, Source='General_Materials.xml')\n" +
                "assert 'Aluminum Alloy' in names(container), names(container)\n" +
                // the file imported into a new Engineering Data system made from the template the schematic lists
                "ImportEngineeringData(FilePath=r'" + file + "')\n" +
                "import clr\nclr.AddReference('Melmedex.Framework')\nfrom Melmedex.ProjectSchematic.Queries import GetAllSystemsQuery\n" +
                "imported = [s for s in GetAllSystemsQuery.InvokeAndWait() if s.Name == 'Engineering Data'][0]\n" +
                "assert names(GetContainerForSystemComponent(System=imported, ComponentName='Engineering Data')) == ['Structural Steel']\n");
            // Each Material element's BulkDetails/Name text is taken in document order, so a
            // second copy of the steel would show up as a second entry.
            var written = XDocument.Load(file).Descendants("Material").Select(m => m.Element("BulkDetails").Element("Name").Value).ToList();
            Assert.Equal(new[] { "Structural Steel" }, written);
        }

        [Fact]
        public void UndoingAnImportKeepsTheMaterialsItFoundAlreadyThere()
        {
            var file = Path.Combine(EngineeringDataHost.NewDirectory("ed-reimport"), "steel.xml");
            // Undo after reading a file whose only material is already in the container must leave
            // that material in place: undo removes only what the read added.
            EngineeringDataHost.Run(EngineeringDataHost.Prologue +
                "WriteMaterials(MaterialList=GetMaterials(Container=container), FilePath=r'" + file + "', Format='MatML31', UnitSystem='AS_DEFINED', OverwriteTarget=True)\n" +
                "ReadMaterials(Container=container, Source=r'" + file + "')\n" +
                "assert names(container) == ['Structural Steel'], names(container)\n" +
                "Undo()\n" +
                "assert names(container) == ['Structural Steel'], names(container)\n");
        }
    }
}
