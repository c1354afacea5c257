/*
 * Tests saving and opening projects. A journal saves a cell with an added material, opens the file
 * and looks up the container again from `system`. A C# test checks that opening a project makes
 * new chart, curve-fit and favourites containers, and that a material's density chart still reads.
 * The Invoke helper turns alternating name/value arguments into the dictionary the host expects.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Melmedex.EngineeringData.Commands;
using Xunit;

namespace EngineeringData.Tests
{
    /// <summary>Saving the project writes the container and its MatML side file, opening it restores the materials.</summary>
    public class PersistenceTests
    {
        [Fact]
        public void SavedProjectOpensWithItsMaterials()
        {
            var file = Path.Combine(EngineeringDataHost.NewDirectory("ed-save"), "project.xml");
            // After Open the reopened cell must hold both materials, and Structural Steel must
            // still validate, so its properties came back from the saved MatML.
            EngineeringDataHost.Run(EngineeringDataHost.Prologue +
                "CreateMaterial(EngDataContainer=container, Name='Saved Alloy')\n" +
                "Save(FilePath=r'" + file + "')\n" +
                "Open(FilePath=r'" + file + "')\n" +
                "container = GetContainerForSystemComponent(System=system, ComponentName='Engineering Data')\n" +
                "assert names(container) == ['Saved Alloy', 'Structural Steel'], names(container)\n" +
                "assert ValidateMaterial(Material=GetMaterial(Container=container, Name='Structural Steel'))\n");
        }
        static object Invoke(string name, params object[] args)
        {
            var d = new Dictionary<string, object>();
            // Arguments go in pairs: ("FilePath", f) becomes {FilePath: f}. A repeated name keeps
            // its last value.
            for (int i = 0; i < args.Length; i += 2) d[(string)args[i]] = args[i + 1];
            return EngineeringDataHost.Invoke(name, d);
        }

        [Fact]
        public void OpeningAProjectMakesTheSessionContainersAgain()
        {
            var file = Path.Combine(EngineeringDataHost.NewDirectory("ed-reopen"), "project.xml");
            var system = Invoke("CreateSystemFromTemplate", "TemplateName", "EngData");
            Invoke("Save", "FilePath", file);
            // The container is taken before Open, so NotSame shows that opening replaced it rather
            // than keeping the old one.
            var before = GraphingManager.Instance.GraphContainer;
            Invoke("Open", "FilePath", file);
            // the charts, curve fits and favourites of the closed project are gone; the opened one has its own
            Assert.NotSame(before, GraphingManager.Instance.GraphContainer);
            Assert.True(GraphingManager.Instance.GraphContainer.ContainerReference.IsAlive);
            Assert.True(CurveFitManager.Instance.CurveFitContainer.ContainerReference.IsAlive);
            Assert.True(Addin.Favorite.Container.ContainerReference.IsAlive);
            Assert.True(GraphingManager.Instance.Charts.All(c => c.IsAlive));
            var steel = Invoke("GetMaterial", "Container", Invoke("GetContainerForSystemComponent", "System", system, "ComponentName", "Engineering Data"), "Name", "Structural Steel");
            var chart = (Dictionary<string, object>)Invoke("GetChartDataQuery", "SourceData", Invoke("GetMaterialProperty", "Material", steel, "Name", "Density"));
            // The chart data holds strings: the first Density value of the steel reads "7850".
            Assert.Equal("7850", ((Dictionary<string, List<object>>)chart["Density"])["Density"][0]);
        }
    }
}
