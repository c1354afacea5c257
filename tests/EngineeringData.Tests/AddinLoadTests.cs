/*
 * Checks, on the host's application, the registries the add-in fills on load: named commands, the
 * EngData system template with its single component template and that template's creating command,
 * the file type and migration handlers.
 */
using System.Linq;
using Xunit;

namespace EngineeringData.Tests
{
    /// <summary>Loading the add-in registers its commands, templates, file type and migration handlers.</summary>
    public class AddinLoadTests
    {
        [Fact]
        public void LoadRegistersCommandsTemplatesFileTypeAndMigrationHandlers()
        {
            var app = EngineeringDataHost.App;
            foreach (var command in new[] { "InitializeEngineeringDataLibrary", "CreateMaterial", "DeleteMaterial", "DuplicateMaterial", "GetMaterials",
                                            "CreateLibrary", "OpenLibrary", "SaveLibrary", "CloseLibrary", "GetEngineeringDataCellState", "DeletingContainer" })
                Assert.Contains(command, app.CommandManager.CommandNames);

            Assert.True(app.TemplateRepository.ComponentTemplates.Contains("EngDataCellTemplate"));
            var system = app.TemplateRepository.SystemTemplates["EngData"];
            Assert.Equal(new[] { "EngDataCellTemplate" }, (string[])system.Get("ComponentTemplateNames"));
            var cell = app.TemplateRepository.ComponentTemplates["EngDataCellTemplate"];
            Assert.Equal(typeof(Melmedex.EngineeringData.Commands.InitializeEngineeringDataLibrary), cell.Get("CreatingCommand"));

            Assert.True(app.FileTypeRepository.Templates.ContainsKey("EngineeringData"));
            // Only handlers whose type lives in the add-in's assembly count, so handlers from
            // other loaded assemblies cannot meet the lower bound of ten; the message shows the
            // real count.
            var handlers = app.MigrationManager.Handlers.Where(h => h.GetType().Assembly == typeof(Melmedex.EngineeringData.Commands.Addin).Assembly).ToList();
            Assert.True(handlers.Count >= 10, "migration handlers registered: " + handlers.Count);
        }

        [Fact]
        public void LoadRunsFromAJournal()
        {
            // The journal's own assert is the check: GetStorageFormats must give something other
            // than None.
            EngineeringDataHost.Run("assert GetStorageFormats() is not None\n");
        }
    }
}
