// Test helper: the host stand-in's application with the GUI add-in loaded as examples/Host loads it, plus a small
// add-in standing for what 005 registers (a BladeGen file type with its import command, TS Mesh components).
using System;
using System.Collections.Generic;
using System.IO;
using Melmedex.Core.Addins;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataSpecs;
using Melmedex.Framework;
using Melmedex.Host;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace TurboSystemGui.Tests
{
    /// <summary>
    /// Like the TurboSystem host helper, but it loads the GUI add-in and then the test add-in below
    /// into an application rooted in a fresh temporary directory. It sets no environment variables
    /// or platform.
    /// </summary>
    public class GuiHost
    {
        public readonly HostApplication App;
        public readonly string Directory;

        public GuiHost()
        {
            // A new GUID for each instance keeps each test's registered files and project apart.
            Directory = Path.Combine(Path.GetTempPath(), "turbogui-tests-" + Guid.NewGuid().ToString("N"));
            App = new HostApplication(Directory);
            Program.LoadAddins(App, typeof(Melmedex.TurboSystem.Gui.GuiAddin).Assembly);
            Program.LoadAddins(App, typeof(TurboTestAddin).Assembly);
        }

        /// <summary>
        /// Turns alternating name and value arguments into the parameter dictionary, so Invoke("X",
        /// "A", 1, "B", 2) passes {A: 1, B: 2}. An odd count throws on the last name, a name that
        /// is not a string throws InvalidCastException, and a repeated name keeps its last value.
        /// </summary>
        public object Invoke(string name, params object[] arguments)
        {
            var dictionary = new Dictionary<string, object>();
            for (int i = 0; i < arguments.Length; i += 2) dictionary[(string)arguments[i]] = arguments[i + 1];
            return App.Invoke(name, dictionary);
        }

        /// <summary>Runs a journal (its assert statements check what it sees).</summary>
        public void Run(string journal) { Program.RunJournal(App, journal); }
    }

    /// <summary>Stands for the TurboSystem add-in's registrations the GUI operations act on.</summary>
    public class TurboTestAddin : AddinBase
    {
        /// <summary>
        /// Static, so it is shared by every host and test. Tests that check it clear it first,
        /// which works only because parallel runs are off.
        /// </summary>
        public static readonly List<string> Imported = new List<string>();

        public override void Load(AddinLoadContext context)
        {
            // Registers the two commands of this assembly, which the file type and component
            // template below refer to by type.
            context.CommandManager.RegisterAllFromExecutingAssembly();
            context.FileTypeRepository.RegisterFileTypeTemplate("BladeGen", null, "BladeGen File", "BladeGen", typeof(ImportBladeGenTestCommand), "bgd");
            // The INF file type gets no import command, which lets the tests check that the
            // schematic import is offered for .bgd files only.
            context.FileTypeRepository.RegisterFileTypeTemplate("TurboSystemInfo", null, "TurboGrid INF File", "CFXTG", null, "inf");
            context.TemplateRepository.AddComponentTemplate("TSMeshTest").SetCreatingCommand(typeof(CreateTSMeshTestCommand));
            // The single component uses the TSMeshTest template and is named Turbo Mesh, the name
            // the tests pass to GetContainerForSystemComponent.
            context.TemplateRepository.AddSystemTemplate("TSMeshTestSystem").SetComponentTemplateNames("TSMeshTest").SetComponentNames("Turbo Mesh");
        }
    }

    [Command("ImportBladeGenTest")]
    public class ImportBladeGenTestCommand : ICommand
    {
        [Parameter] public string FilePath;
        /// <summary>
        /// Records the path it was given; the import test expects the full path here.
        /// </summary>
        public void Execute(IFullContext context) { TurboTestAddin.Imported.Add(FilePath); }
    }

    [Command("CreateTSMeshTest")]
    public class CreateTSMeshTestCommand : ICommand
    {
        [Parameter] public string Name;
        [Parameter(IsReturnValue = true)] public Output<DataContainerReference> CreatedContainer;

        public void Execute(IFullContext context)
        {
            // Gives the container the same type name as the add-in's TS Mesh cells.
            var container = new DataObjectContainer("Melmedex.TurboSystem.TSBase.TSBaseAddin:TS Mesh");
            CreatedContainer.Set(context.Project.AddContainer(container, Name, container));
            // Made with the container and not kept here.
            new TurboMeshPropertiesTest(container);
        }
    }

    /// <summary>The members of the mesh entity the property translator reads.</summary>
    [DataEntity("TurboMeshProperties")]
    public class TurboMeshPropertiesTest : DataObject
    {
        protected TurboMeshPropertiesTest() { }
        public TurboMeshPropertiesTest(DataObjectContainer container) : base("Mesh", container) { }
        [Spec(Label = "Flow Path", Group = "Geometry")] public string SelectedFlowpathName;
        [Spec(Label = "Blade Row", Group = "Geometry")] public string CADSelectedBladeRow;
        /// <summary>
        /// Both collections start empty rather than null.
        /// </summary>
        [Spec] public Dictionary<string, List<string>> FlowPathBladeRows = new Dictionary<string, List<string>>();
        [Spec] public List<string> FPUserNameToName = new List<string>();
    }
}
