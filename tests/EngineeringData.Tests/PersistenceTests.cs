using System.IO;
using Xunit;

namespace EngineeringData.Tests
{
    /// <summary>Beyond jobs 1, 2, 3 and 7: job 15, saving the project writes the container and its MatML side file, opening it restores the materials.</summary>
    public class PersistenceTests
    {
        [Fact]
        public void SavedProjectOpensWithItsMaterials()
        {
            var file = Path.Combine(EngineeringDataHost.NewDirectory("ed-save"), "project.xml");
            EngineeringDataHost.Run(EngineeringDataHost.Prologue +
                "CreateMaterial(EngDataContainer=container, Name='Saved Alloy')\n" +
                "Save(FilePath=r'" + file + "')\n" +
                "Open(FilePath=r'" + file + "')\n" +
                "container = GetContainerForSystemComponent(System=system, ComponentName='Engineering Data')\n" +
                "assert names(container) == ['Saved Alloy', 'Structural Steel'], names(container)\n" +
                "assert ValidateMaterial(Material=GetMaterial(Container=container, Name='Structural Steel'))\n");
        }
    }
}
