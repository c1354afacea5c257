/*
 * Tests libraries kept as MatML files on disk. One journal creates, fills, saves, refreshes,
 * closes and reopens a library, and the test then reads the saved file itself. A second journal
 * checks the storage formats, the filter switch and a data provider for the steel density.
 */
using System.IO;
using System.Xml.Linq;
using System.Linq;
using Xunit;

namespace EngineeringData.Tests
{
    /// <summary>Libraries, a MatML file on disk written and read back.</summary>
    public class LibraryTests
    {
        [Fact]
        public void LibraryIsWrittenClosedAndOpenedAgain()
        {
            // NewDirectory adds a fresh GUID to the prefix, so runs never share the library file.
            var file = Path.Combine(EngineeringDataHost.NewDirectory("ed-lib"), "mylib.xml");
            // Libraries are worked on once the add-in is initialized, i.e. after an Engineering Data cell exists
            // (WriteMaterials refuses before that).
            var journal = EngineeringDataHost.Prologue +
                "path = r'" + file + "'\n" +
                "lib = CreateLibrary(Name='MyLib', FilePath=path)\n" +
                "CreateMaterial(EngDataContainer=lib, Name='Copper Alloy')\n" +
                "CreateMaterial(EngDataContainer=lib, Name='Gray Cast Iron')\n" +
                "SaveLibrary(Library=lib, FilePath=path)\n" +
                "RefreshLibraryFromSource(Library=lib)\n" +
                "assert names(lib) == ['Copper Alloy', 'Gray Cast Iron'], names(lib)\n" +
                "CloseLibrary(Library=lib)\n" +
                "again = OpenLibrary(Name='MyLib again', Source=path)\n" +
                "assert names(again) == ['Copper Alloy', 'Gray Cast Iron'], names(again)\n" +
                "CloseLibrary(Library=again)\n";
            // RefreshLibraryFromSource reloads from the file just saved, and OpenLibrary under a
            // new name reads the same path. Both checks therefore test what was written, not only
            // what is in memory.
            EngineeringDataHost.Run(journal);

            var doc = XDocument.Load(file);
            // The names are sorted so the assert does not depend on the order in which the file
            // lists materials.
            var materialNames = doc.Descendants("Material").Select(m => m.Element("BulkDetails").Element("Name").Value).OrderBy(n => n).ToList();
            Assert.Equal(new[] { "Copper Alloy", "Gray Cast Iron" }, materialNames);
        }

        [Fact]
        public void StorageFormatsFilterAndDataProvider()
        {
            // 'MatML 3.1' must be offered for writing (ForRead=False), and the list without
            // arguments must not be empty. EnableFilter only has to accept both values without
            // raising. The data provider is built from the steel's Density data in 'Delimited
            // Text' format.
            EngineeringDataHost.Run(EngineeringDataHost.Prologue +
                "assert 'MatML 3.1' in list(GetStorageFormats(ForRead=False)), list(GetStorageFormats(ForRead=False))\n" +
                "assert len(list(GetStorageFormats())) > 0\n" +
                "EnableFilter(Enable=True)\n" +
                "EnableFilter(Enable=False)\n" +
                "steel = GetMaterial(Container=container, Name='Structural Steel')\n" +
                "density = GetMaterialProperty(Material=steel, Name='Density')\n" +
                "data = GetMaterialPropertyData(MaterialProperty=density, Name='Density')\n" +
                "provider = CreateDataProvider(MaterialPropertyData=data, Format='Delimited Text')\n" +
                "assert provider is not None\n");
        }
    }
}
