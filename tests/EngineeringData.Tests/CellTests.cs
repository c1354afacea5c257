/*
 * Tests the Engineering Data cell in two ways: by running script journals built on a shared
 * prologue, and by passing commands, queries and named calls to the host directly. Each test makes
 * its own container. A new container holds only Structural Steel. With no invalid material, the
 * cell state is NotDefined with the up-to-date help id, whether or not a DefaultState is passed.
 * Cell properties bind to a data object. Duplicating copies the materials into a different
 * container. A Density with no value changes the component state.
 */
using System.Collections.Generic;
using System.Linq;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.EngineeringData.Commands;
using Melmedex.ProjectSchematic;
using Melmedex.ProjectSchematic.Queries;
using Xunit;

namespace EngineeringData.Tests
{
    /// <summary>The Engineering Data cell (container made by InitializeEngineeringDataLibrary and what works on it).</summary>
    public class CellTests
    {
        [Fact]
        public void EngDataSystemGivesAContainerWithTheProjectDefaultMaterial()
        {
            // The journal uses container and names without defining them, so the prologue must
            // supply them. The second assert checks that updating the library leaves the material
            // list unchanged.
            EngineeringDataHost.Run(EngineeringDataHost.Prologue +
                "assert container is not None\n" +
                "assert names(container) == ['Structural Steel'], names(container)\n" +
                "UpdateEngineeringDataLibrary(Container=container)\n" +
                "assert names(container) == ['Structural Steel'], names(container)\n");
        }

        [Fact]
        public void CellStateAndCellPropertiesAreReported()
        {
            var container = EngineeringDataHost.NewEngineeringDataContainer();
            // Invoke returns object, so a reply of any other type fails at this cast with
            // InvalidCastException before the asserts run.
            var state = (ComponentState)EngineeringDataHost.Invoke("GetEngineeringDataCellState", new Dictionary<string, object>
            {
                { "Container", container },
                { "DefaultState", new Dictionary<string, object> { { "State", State.Unfulfilled } } },
            });
            // DefaultState holds Unfulfilled, yet the state below must be NotDefined, so the query
            // does not simply hand the default back.
            Assert.NotNull(state);
            // Every material valid: no state of its own (the cell keeps the default), with the up-to-date tip.
            Assert.Equal(State.NotDefined, state.State);
            Assert.Equal("wb2qh_uptodate", state.HelpId);

            var query = new GetCellPropertyQuery { Container = container };
            EngineeringDataHost.Execute(query);
            // Get yields the reference that Bind turns into the property data object; a null from
            // either step fails the test.
            var properties = query.PropertiesEntity.Get();
            Assert.NotNull(properties);
            var entity = EngineeringDataHost.App.Project.Bind<EDContainerPropertyDataObject>(properties);
            Assert.NotNull(entity);
        }

        [Fact]
        public void CellStateIsReportedWithoutADefaultState()
        {
            var container = EngineeringDataHost.NewEngineeringDataContainer();
            // Two argument sets: one with no DefaultState key, and one with a DefaultState that
            // has no State entry. Both must give the same result as the test above.
            foreach (var arguments in new[]
            {
                new Dictionary<string, object> { { "Container", container } },
                new Dictionary<string, object> { { "Container", container }, { "DefaultState", new Dictionary<string, object>() } },
            })
            {
                var state = (ComponentState)EngineeringDataHost.Invoke("GetEngineeringDataCellState", arguments);
                Assert.Equal(State.NotDefined, state.State);
                Assert.Equal("wb2qh_uptodate", state.HelpId);
            }
        }

        [Fact]
        public void TheCellPropertiesReaderReadsTheNumberOfMaterials()
        {
            var container = EngineeringDataHost.NewEngineeringDataContainer();
            var query = new GetCellPropertyQuery { Container = container };
            EngineeringDataHost.Execute(query);
            var properties = query.PropertiesEntity.Get();
            var entity = EngineeringDataHost.App.Project.Bind<EDContainerPropertyDataObject>(properties);
            // Compares the bound entity's count with the static reader on the same reference, so
            // the two ways of reading must agree; no fixed count is asserted.
            Assert.Equal(entity.NumberOfMaterials, EDContainerPropertyDataObjectEntityReader.GetNumberOfMaterials(properties, EngineeringDataHost.App.Project));
        }

        [Fact]
        public void DuplicatingTheCellCopiesItsMaterials()
        {
            var source = EngineeringDataHost.NewEngineeringDataContainer();
            var duplicate = new DuplicateEngineeringDataCell
            {
                Name = "Engineering Data copy",
                Container = source,
                CanDestroySourceData = false,
                UpstreamContainerMap = new Dictionary<DataContainerReference, DataContainerReference>(),
                AllSystemProperties = new Melmedex.ProjectSchematic.SystemPropertyDictionary(),
            };
            // The command is executed first; only then is CreatedContainer read for the new
            // container.
            EngineeringDataHost.Execute(duplicate);
            var copy = duplicate.CreatedContainer.Get();
            Assert.NotNull(copy);
            // The copy must be a different container reference, not the source returned again.
            Assert.NotEqual(source, copy);
            // Each material reference in the copy is turned into its display name, so the check
            // compares names rather than references.
            var materials = EngineeringDataHost.App.Project.GetDataReferencesByType(copy, "Material")
                .Select(m => (string)EngineeringDataHost.Invoke("GetEntityProperty", new Dictionary<string, object> { { "Entity", m }, { "PropertyName", "DisplayName" } }))
                .ToList();
            Assert.Equal(new[] { "Structural Steel" }, materials);
        }

        [Fact]
        public void DeletingTheContainerRunsFromAJournal()
        {
            // Nothing is asserted after the deletion; the test passes as long as the journal runs
            // without raising.
            EngineeringDataHost.Run(EngineeringDataHost.Prologue + "DeletingContainer(Container=container)\n");
        }

        /// <summary>
        /// state is a lambda, so each call queries the component afresh. The first call sees only
        /// valid materials; the second runs after a material with a valueless Density is created.
        /// </summary>
        [Fact]
        public void TheHostsComponentStateRunsTheCellStateQuery()
        {
            // The host passes the state it knows as the query's DefaultState; a Density without a value makes the cell invalid.
            EngineeringDataHost.Run(EngineeringDataHost.Prologue +
                "state = lambda: GetComponentState(Component=GetComponentsForContainer(Container=container)[0])\n" +
                "s = state()\n" +
                "assert (str(s.State), s.HelpId) == ('NotDefined', 'wb2qh_uptodate'), (s.State, s.HelpId)\n" +
                "CreateMaterialProperty(Material=CreateMaterial(EngDataContainer=container, Name='Unset Alloy'), Name='Density')\n" +
                "s = state()\n" +
                "assert (str(s.State), s.HelpId) == ('ValueManual', 'wb2qh_resourcescell_invd'), (s.State, s.HelpId)\n");
        }
    }
}
