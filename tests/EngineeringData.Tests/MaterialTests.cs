/*
 * Tests material commands in two ways: through journals, and by building command objects in C#,
 * running them with Execute and calling their Undo and Redo with the root context. The Names
 * helper reads display names from the project and sorts them, so both kinds of test compare
 * against sorted lists such as ['Structural Steel', 'Test Alloy'].
 */
using System.Collections.Generic;
using Melmedex.Core.DataModel;
using Melmedex.EngineeringData.Commands;
using Xunit;

namespace EngineeringData.Tests
{
    /// <summary>Materials (create with its name checks, get, duplicate, update, colour, state, delete, undo/redo).</summary>
    public class MaterialTests
    {
        [Fact]
        public void CreateMaterialChecksTheName()
        {
            // `rejected` passes only if CreateMaterial raises with the expected text; if the call
            // returns, it raises AssertionError itself. The C# '\\n' reaches Python as '\n', so
            // that name holds a real newline. 'Structural Steel' is refused because the Prologue's
            // cell already holds it.
            EngineeringDataHost.Run(EngineeringDataHost.Prologue +
                "def rejected(bad, why):\n" +
                "    try:\n" +
                "        CreateMaterial(EngDataContainer=container, Name=bad)\n" +
                "    except Exception as e:\n" +
                "        assert why in str(e), str(e)\n" +
                "        return\n" +
                "    raise AssertionError('accepted %r' % bad)\n" +
                "rejected('', 'cannot be empty')\n" +
                "rejected('a\\nb', 'New Line')\n" +
                "rejected('trailing ', 'Ends with Space')\n" +
                "rejected(' leading', 'Starts with Space')\n" +
                "rejected('Structural Steel', 'already exists')\n" +
                "m = CreateMaterial(EngDataContainer=container, Name='Test Alloy')\n" +
                "assert name(m) == 'Test Alloy'\n" +
                "assert names(container) == ['Structural Steel', 'Test Alloy'], names(container)\n");
        }

        [Fact]
        public void MaterialsAreFoundDuplicatedUpdatedColouredAndDeleted()
        {
            // Duplicating into the same container gives the copy the suffix ' 2' ('Structural
            // Steel 2'). Updating the steel from General_Materials.xml must keep its name.
            // Deleting the copy leaves only the original.
            EngineeringDataHost.Run(EngineeringDataHost.Prologue +
                "steel = GetMaterial(Container=container, Name='Structural Steel')\n" +
                "assert name(steel) == 'Structural Steel'\n" +
                "assert str(GetMaterialState(Material=steel)) == 'Valid'\n" +
                "copy = DuplicateMaterial(Material=steel, TargetContainer=container)\n" +
                "assert name(copy) == 'Structural Steel 2', name(copy)\n" +
                "SetMaterialColor(Material=copy, Red=10, Green=20, Blue=30)\n" +
                "UpdateMaterial(Material=steel, Source='General_Materials.xml')\n" +
                "assert name(steel) == 'Structural Steel'\n" +
                "DeleteMaterial(Material=copy)\n" +
                "assert names(container) == ['Structural Steel'], names(container)\n");
        }

        [Fact]
        public void CreateMaterialUndoesAndRedoes()
        {
            var container = EngineeringDataHost.NewEngineeringDataContainer();
            var create = new CreateMaterial { EngDataContainer = container, Name = "Undo Alloy" };
            // Execute waits on InvokeAsync, so the material exists before the next line reads the
            // container.
            EngineeringDataHost.Execute(create);
            Assert.Contains("Undo Alloy", Names(container));
            // The same command object is undone and redone directly, so it must keep enough state
            // after running to remove the material and create it again.
            create.Undo(EngineeringDataHost.App.RootContext);
            Assert.DoesNotContain("Undo Alloy", Names(container));
            create.Redo(EngineeringDataHost.App.RootContext);
            Assert.Contains("Undo Alloy", Names(container));
        }

        [Fact]
        public void DuplicateMaterialUndoneRedoneAndUndoneLeavesNoCopy()
        {
            // Undo, Redo, Undo: the last Undo must remove the copy that Redo made, not only the
            // one made first.
            EngineeringDataHost.Run(EngineeringDataHost.Prologue +
                "steel = GetMaterial(Container=container, Name='Structural Steel')\n" +
                "DuplicateMaterial(Material=steel, TargetContainer=container)\n" +
                "Undo()\n" +
                "Redo()\n" +
                "assert names(container) == ['Structural Steel', 'Structural Steel 2'], names(container)\n" +
                "Undo()\n" +
                "assert names(container) == ['Structural Steel'], names(container)\n");
        }

        [Fact]
        public void DeleteMaterialUndoes()
        {
            var container = EngineeringDataHost.NewEngineeringDataContainer();
            var steel = (DataReference)EngineeringDataHost.Invoke("GetMaterial", new Dictionary<string, object> { { "Container", container }, { "Name", "Structural Steel" } });
            var delete = new DeleteMaterial { Material = steel };
            // Structural Steel is the cell's only material, so after deletion the container is
            // empty.
            EngineeringDataHost.Execute(delete);
            Assert.Empty(Names(container));
            delete.Undo(EngineeringDataHost.App.RootContext);
            Assert.Equal(new[] { "Structural Steel" }, Names(container));
        }

        private static List<string> Names(Melmedex.Core.DataModel.ProjectSystem.DataContainerReference container)
        {
            var result = new List<string>();
            // Only references of type "Material" in this container are read, and each one's
            // DisplayName is fetched through the GetEntityProperty command.
            foreach (var m in EngineeringDataHost.App.Project.GetDataReferencesByType(container, "Material"))
                result.Add((string)EngineeringDataHost.Invoke("GetEntityProperty", new Dictionary<string, object> { { "Entity", m }, { "PropertyName", "DisplayName" } }));
            result.Sort();
            return result;
        }
    }
}
