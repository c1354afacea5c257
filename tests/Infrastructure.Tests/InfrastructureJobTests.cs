/*
 * Defines small test types (a command that creates a container, a CommandHelper that names files
 * it will change, a three-member data entity and an applicability evaluator for it) and tests
 * infrastructure pieces with them: load-time command registration, FunctionalOperations, template
 * loading, applicability filters, an external data setup's import type, storage migration
 * handlers, file backups and the SEC input writer. Most tests build a fresh HostApplication
 * through Start, each in its own temp directory; the migration tests work on StorageObject trees
 * with their own MigrationManager and no host.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using Melmedex.Addins.Infrastructure.Applicability;
using Melmedex.Addins.Infrastructure.CommandUtilities;
using Melmedex.Addins.Infrastructure.ExternalDataDataTransfer;
using Melmedex.Addins.Infrastructure.Migration;
using Melmedex.Addins.Infrastructure.Solving.Data;
using Melmedex.Addins.Infrastructure.Solving.Sec;
using Melmedex.Addins.Infrastructure.Utilities;
using Melmedex.Addins.Infrastructure.Xml.TemplatesLoader;
using Melmedex.Core.Addins;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.Persistence;
using Melmedex.Framework;
using Xunit;

namespace Infrastructure.Tests
{
    /// <summary>
    /// Adds a container of type "Infrastructure.Tests:Setup" under the given name with key
    /// "TestKey" and returns it through the output parameter; the template test expects the loaded
    /// component template to name this class as its creating command.
    /// </summary>
    [Command("CreateTestContainer")]
    public class CreateTestContainer : ICommand
    {
        [Parameter] public string Name;
        [Parameter(IsReturnValue = true)] public Output<DataContainerReference> CreatedContainer;

        public void Execute(IFullContext context)
        {
            CreatedContainer.Set(context.Project.AddContainer(new DataObjectContainer("Infrastructure.Tests:Setup"), Name, "TestKey"));
        }
    }

    /// <summary>Names the files it is about to change by a pattern, as an add-in's standard commands do.</summary>
    [Command("ChangeTestFiles")]
    public class ChangeTestFiles : CommandHelper
    {
        [Parameter] public string Files;

        /// <summary>
        /// Validation and execution do nothing, so any backup the test observes comes from handling
        /// of this list outside this class.
        /// </summary>
        public override IEnumerable<string> FilesThatAreGoingToBeModified { get { return new[] { Files }; } }

        public override void ValidateArguments(IFullContext context) { }

        public override void ExecuteCommand(IFullContext context) { }
    }

    /// <summary>
    /// Entity type "TestSettings" is the type both TestEvaluator filters name; its three members
    /// start out Public, so a filter's effect shows as a change to System.
    /// </summary>
    [DataEntity("TestSettings")]
    public class TestSettings : DataObject
    {
        public TestSettings(string name, DataObjectContainer container) : base(name, container) { }
        [Spec(Exposure = ExposureLevel.Public)] public bool Advanced { get; set; }
        [Spec(Exposure = ExposureLevel.Public)] public int Iterations { get; set; }
        [Spec(Exposure = ExposureLevel.Public)] public string Note { get; set; }
    }

    /// <summary>Shows Iterations only when Advanced is on, and never shows Note.</summary>
    public class TestEvaluator : ApplicabilityFilterEvaluator
    {
        protected override ContainerKey ContainerKey { get { return null; } }

        protected override IEnumerable<ApplicabilityFilter> RegisterApplicabilityFilters()
        {
            // The state value is state["Advanced"]; the predicate is true when Advanced is false,
            // and then MakeMemberExposureSystem applies to Iterations. Advanced false leaves
            // Iterations at System, Advanced true leaves it Public.
            yield return new ApplicabilityFilter("TestSettings",
                advanced => !(bool)advanced,
                (key, entity, state) => state["Advanced"],
                ApplicabilityFunctions.MakeMemberExposureSystem,
                new[] { "Iterations" });
            // "Missing" is no member of TestSettings; the test checks that Note is still hidden
            // and no error is raised for it.
            yield return ApplicabilityFilterFactory.CreateHideAlwaysFilter("TestSettings", new[] { "Note", "Missing" }, true);
        }
    }

    public class InfrastructureJobTests
    {
        /// <summary>
        /// A new GUID-named root per call keeps each test's project files apart.
        /// </summary>
        private static HostApplication Start()
        {
            return new HostApplication(Path.Combine(Path.GetTempPath(), "infra-tests-" + Guid.NewGuid().ToString("N")));
        }

        [Fact]
        public void LoadTimeRegistrationRegistersTheInfrastructureCommandsOnce()
        {
            var app = Start();
            var context = new AddinLoadContext(app.CommandManager, app.TemplateRepository, app.FileTypeRepository, app.MigrationManager);
            // Registering twice must neither throw nor register the assembly twice; Find then
            // resolves the command name to its type.
            LoadTimeInitializer.RegisterCommandsAndQueries(context);
            LoadTimeInitializer.RegisterCommandsAndQueries(context);
            Assert.True(app.CommandManager.IsAssemblyRegistered(typeof(LoadTimeInitializer).Assembly));
            Assert.Equal(typeof(Melmedex.Addins.Infrastructure.DataTransfer.ReleaseDataConnectionCommand), app.CommandManager.Find("Addins.Infrastructure.ReleaseDataConnectionCommand"));
        }

        [Fact]
        public void FunctionalOperationsAreLazyAndFold()
        {
            var items = new List<int> { 1, 2, 3 };
            var evens = FunctionalOperations.Filter(i => i % 2 == 0, items);
            var texts = FunctionalOperations.MapWithTypeChange(i => "#" + i, items);
            // Adding 4 after Filter and MapWithTypeChange were called, yet seeing it in their
            // results, shows both read the list only when enumerated.
            items.Add(4);
            Assert.Equal(new[] { 2, 4 }, evens);
            Assert.Equal(new[] { "#1", "#2", "#3", "#4" }, texts);
            Assert.Equal(new[] { 10, 20, 30, 40 }, FunctionalOperations.Map(i => i * 10, items));
            // Folding with Min from seed int.MaxValue: min(MaxValue, 1) = 1, then min(1, 2),
            // min(1, 3), min(1, 4) all stay 1.
            Assert.Equal(1, FunctionalOperations.Reduce((a, b) => Math.Min(a, b), items, int.MaxValue));
            var seen = new List<int>();
            // Iterate enumerates the lazy evens again, feeding 2 and 4 to seen.Add in order.
            FunctionalOperations.Iterate(seen.Add, evens);
            Assert.Equal(new[] { 2, 4 }, seen);
        }

        [Fact]
        public void TemplateFileRegistersSystemAndComponentTemplatesThatCreateASystem()
        {
            var app = Start();
            app.CommandManager.RegisterAllFromAssembly(typeof(CreateTestContainer).Assembly);
            var context = new AddinLoadContext(app.CommandManager, app.TemplateRepository, app.FileTypeRepository, app.MigrationManager);

            // The XML is read from the Data folder beside the test assembly, without checking it
            // against a schema.
            TemplatesProcessor.LoadAndRegisterTemplatesFromFileWithoutSchemaValidation(context, Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Data", "TestTemplates.xml"));

            var system = Assert.Single(app.TemplateRepository.SystemTemplates);
            Assert.Equal("TestSystem", system.Name);
            Assert.Equal("Flow", system.Attributes["PhysicsTypeDisplayString"]);
            Assert.Equal(new[] { "Setup" }, system.ComponentNames);
            // The component template is found by the name the system template lists first, and
            // must carry CreateTestContainer as its creating command.
            Assert.Contains(app.TemplateRepository.ComponentTemplates, c => c.Name == system.ComponentTemplateNames[0] && c.CreatingCommand == typeof(CreateTestContainer));

            // Creating a system from the template runs the creating command once, so exactly one
            // Setup container exists afterwards.
            app.Invoke("CreateSystemFromTemplate", new Dictionary<string, object> { { "TemplateName", "TestSystem" } });
            Assert.Single(app.Project.GetContainersByType("Infrastructure.Tests:Setup"));
        }

        [Fact]
        public void SystemsSharingASystemTemplateKeepTheirOwnMasterSlaveOutputs()
        {
            var app = Start();
            app.CommandManager.RegisterAllFromAssembly(typeof(CreateTestContainer).Assembly);
            var context = new AddinLoadContext(app.CommandManager, app.TemplateRepository, app.FileTypeRepository, app.MigrationManager);

            TemplatesProcessor.LoadAndRegisterTemplatesFromFileWithoutSchemaValidation(context, Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Data", "SharedTemplates.xml"));

            // Each component template holds exactly one output-type list with its own names, so
            // registering the second template neither replaced nor extended the first one's list.
            Assert.Equal(new[] { "FluidSetup", "FluidMesh" }, Assert.Single((List<List<string>>)app.TemplateRepository.ComponentTemplates["FluidSetupTemplate"].Get("OutputTypes")));
            Assert.Equal(new[] { "SolidSetup", "SolidMesh" }, Assert.Single((List<List<string>>)app.TemplateRepository.ComponentTemplates["SolidSetupTemplate"].Get("OutputTypes")));
        }

        [Fact]
        public void ApplicabilityHidesMembersByTheEntityStateAndSkipsMissingOnes()
        {
            var app = Start();
            var container = new DataObjectContainer("Infrastructure.Tests:Setup");
            // The container is added to the project before the sandbox is built on its reference.
            app.Project.AddContainer(container, "Setup", "TestKey");
            var settings = new TestSettings("Settings", container) { Advanced = false };
            var sandbox = new ApplicabilitySandbox(app.RootContext, container.ContainerReference);

            // The evaluator writes exposures into the sandbox; the spec is read from the sandbox.
            new TestEvaluator().UpdateApplicability(sandbox, app.RootContext);
            var spec = sandbox.GetEntitySpec(settings.GetDataReference());
            Assert.Equal(ExposureLevel.System, spec.GetMember("Iterations").Exposure);
            Assert.Equal(ExposureLevel.System, spec.GetMember("Note").Exposure);
            Assert.Equal(ExposureLevel.Public, spec.GetMember("Advanced").Exposure);

            settings.Advanced = true;
            // After Advanced changes, a new sandbox and a new evaluation run are used rather than
            // the first sandbox.
            var advancedSandbox = new ApplicabilitySandbox(app.RootContext, container.ContainerReference);
            new TestEvaluator().UpdateApplicability(advancedSandbox, app.RootContext);
            Assert.Equal(ExposureLevel.Public, advancedSandbox.GetEntitySpec(settings.GetDataReference()).GetMember("Iterations").Exposure);
        }

        [Fact]
        public void TheImportTypeOfAnExternalDataSetupIsSetAndReadThroughItsEntityHelpers()
        {
            var app = Start();
            var container = new DataObjectContainer("Infrastructure.Tests:Solution");
            app.Project.AddContainer(container, "Solution", "TestKey");
            var setup = new ExternalDataSetupDataTransferProvider("ExternalDataSetup", container).GetDataReference();

            // The import type is written and read back through the reader's static helpers against
            // the project, using the data reference instead of the object.
            ExternalDataSetupDataTransferProviderEntityReader.SetImportType(setup, ExternalDataSetupDataTransferProvider.ByReference, app.Project);
            Assert.Equal(ExternalDataSetupDataTransferProvider.ByReference, ExternalDataSetupDataTransferProviderEntityReader.GetImportType(setup, app.Project));
        }

        /// <summary>
        /// Builds Containers, then one Container with subname "Setup" holding its type and a JSON
        /// count of outputs per object type, then one Object with subname
        /// "Setup/&lt;type&gt;:Settings" holding its name and member data as JSON.
        /// </summary>
        private static StorageObject StoredContainer(string containerType, string objectType, string memberData)
        {
            var root = new StorageObject("Containers", null);
            var container = root.ReadSubObjectForWrites("Container", "Setup");
            container.WriteString("container-type", containerType);
            container.WriteString("outputs-generated-by-type", "{\"" + objectType + "\": \"12\", \"Other\": \"3\"}");
            var stored = container.ReadSubObjectForWrites("Object", "Setup/" + objectType + ":Settings");
            stored.WriteString("object-name", "Settings");
            stored.WriteString("member-data", memberData);
            return root;
        }

        [Fact]
        public void MigrationRenamesStoredEntityTypesAndChangesPropertyValues()
        {
            var manager = new MigrationManager();
            manager.RegisterMigrationHandler(new MigrationHandlerForEntityTypeRenameOfDynamicDataObject("Rename", PersistenceScope.Shared, new[] { "Solver" }, "OldSettings", "NewSettings"));
            // The value handler names NewSettings, so it can match the stored object only once the
            // rename has been applied to it.
            manager.RegisterMigrationHandler(new EntityPropertyValueMigrationHandler("Value", PersistenceScope.Shared, new[] { "Solver" }, "NewSettings", "Mode", "Serial", "Parallel"));

            var root = StoredContainer("Solver", "OldSettings", "{\"Mode\": \"Serial\", \"Cores\": \"2\"}");
            manager.Migrate(root, null);

            var container = root.Objects.Single();
            var stored = Assert.Single(container.Objects);
            Assert.Equal("Setup/NewSettings:Settings", stored.SubName);
            Assert.Equal("{\"Mode\": \"Parallel\", \"Cores\": \"2\"}", stored.ReadString("member-data"));
            // The count stored as "12" under OldSettings now sits under NewSettings, written back
            // as the number 12.
            Assert.Contains("\"NewSettings\": 12", container.ReadString("outputs-generated-by-type"));
            // ChangedDataIdentifiers maps each identifier from before the rename to the one after
            // it.
            Assert.Equal(new DataIdentifier("Setup", "NewSettings", "Settings"), manager.ChangedDataIdentifiers[new DataIdentifier("Setup", "OldSettings", "Settings")]);

            var other = StoredContainer("Mesh", "OldSettings", "{\"Mode\": \"Serial\"}");
            // The same object type under container type "Mesh" is outside the handler's target
            // list ["Solver"], so its subname is unchanged.
            manager.Migrate(other, null);
            Assert.Equal("Setup/OldSettings:Settings", other.Objects.Single().Objects.Single().SubName);
        }

        [Fact]
        public void ACommandBacksUpTheFilesItNamesRelativeToTheCurrentFolder()
        {
            var app = Start();
            app.CommandManager.RegisterAllFromAssembly(typeof(ChangeTestFiles).Assembly);
            // The folder is relative to the current working directory, with one file inside it and
            // one file beside it named after it.
            string folder = "changed-" + Guid.NewGuid().ToString("N");
            Directory.CreateDirectory(folder);
            File.WriteAllText(Path.Combine(folder, "settings.txt"), "old");
            File.WriteAllText(folder + ".txt", "old");
            try
            {
                app.Invoke("ChangeTestFiles", new Dictionary<string, object> { { "Files", folder + "/*.txt" } });
                app.Invoke("ChangeTestFiles", new Dictionary<string, object> { { "Files", folder + ".txt" } });
                // Both backups land directly in the backup directory under the file name alone,
                // not under the folder they came from.
                Assert.True(File.Exists(Path.Combine(app.Project.FileManager.BackupDirectory, "settings.txt")));
                Assert.True(File.Exists(Path.Combine(app.Project.FileManager.BackupDirectory, folder + ".txt")));
            }
            finally
            {
                // Cleanup runs in finally because these files are in the working directory, not in
                // a temp directory.
                Directory.Delete(folder, true);
                File.Delete(folder + ".txt");
            }
        }

        [Fact]
        public void MigrationLeavesTheObjectsOfContainersOutsideItsTargets()
        {
            var manager = new MigrationManager();
            // Targets only the Cores member of Settings entities in containers of type "Solver".
            manager.RegisterMigrationHandler(new RemoveEntityPropertyMigrationHandler("Remove", PersistenceScope.Shared, "Solver", "Settings", "Cores", null, null));
            var root = new StorageObject("Containers", null);
            foreach (string type in new[] { "Solver", "Mesh" })
            {
                var container = root.ReadSubObjectForWrites("Container", type);
                container.WriteString("container-type", type);
                container.ReadSubObjectForWrites("Object", type + "/Settings:Settings").WriteString("member-data", "{\"Mode\": \"Serial\", \"Cores\": \"2\"}");
            }

            manager.Migrate(root, null);

            // First is the Solver container and Last the Mesh one, in the order they were written;
            // only the first loses Cores.
            Assert.DoesNotContain("Cores", root.Objects.First().Objects.Single().ReadString("member-data"));
            Assert.Contains("Cores", root.Objects.Last().Objects.Single().ReadString("member-data"));
        }

        [Fact]
        public void SecInputWriterWritesEntriesAndRefusesReservedAndRepeatedNames()
        {
            using (var stream = new MemoryStream())
            {
                // The writer writes into the memory stream; FlushPendingWrites runs before the
                // stream is read.
                var writer = new AddinSecInputWriter("unused", stream) { DisablePendingWrites = true };
                writer.WriteInputData("MeshFile", "mesh.dat");
                writer.WriteModifier("Verbose", "True");
                writer.WriteNumberOfProcesses(4);
                writer.FlushPendingWrites();

                string text = Encoding.UTF8.GetString(stream.ToArray());
                // Each block is "$begin 'Name'", then one 'key'\t'value' line per entry, then
                // "$end 'Name'", joined by \n.
                Assert.Contains("$begin 'InputData'\n'MeshFile'\t'mesh.dat'\n$end 'InputData'", text);
                Assert.Contains("$begin 'Modifier'\n'Verbose'\t'True'\n$end 'Modifier'", text);
                Assert.Contains("'NumberOfProcesses'\t'4'", text);
                // MeshFile is already written, and NumberOfProcesses was written by
                // WriteNumberOfProcesses, so both calls must throw.
                Assert.ThrowsAny<Exception>(() => writer.WriteInputData("MeshFile", "other.dat"));
                Assert.ThrowsAny<Exception>(() => writer.WriteInputData("NumberOfProcesses", "8"));
            }
        }
    }
}
