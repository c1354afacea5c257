// Each kind of GUI operation chosen on a component the TurboSystem add-in made (both add-ins loaded as examples/Host loads
// them, on the Win64 platform the turbo templates need, the programs stand-in as BladeGen and TurboGrid).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.Units;
using Melmedex.Framework;
using Melmedex.Host;
using Melmedex.ProjectSchematic;
using Melmedex.ProjectSchematic.Queries;
using Melmedex.TurboSystem;
using Melmedex.Utilities;
using Xunit;

namespace TurboSystemGui.Tests
{
    public class TurboOperationTests
    {
        private readonly HostApplication app;
        /// <summary>
        /// A fresh folder name per instance keeps each test's project files apart, since xUnit
        /// builds a new instance for every test.
        /// </summary>
        private readonly string directory = Path.Combine(Path.GetTempPath(), "turbogui-ops-" + Guid.NewGuid().ToString("N"));

        public TurboOperationTests()
        {
            // The platform is set before any add-in loads, because the turbo templates need Win64.
            ApplicationConfiguration.DefaultConfiguration.Platform = "Win64";
            var dir = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory);
            while (!Directory.Exists(Path.Combine(dir.FullName, "stubs", "Programs", "TurboSystem"))) dir = dir.Parent;
            // The same variable is read back by the Import Existing Case test to point the install
            // root at these programs.
            Environment.SetEnvironmentVariable("CFX_PROGRAMS_DIR", Path.Combine(dir.FullName, "stubs", "Programs", "TurboSystem", "bin", "Debug", "cfx"));
            app = new HostApplication(directory);
            // The three assemblies are loaded in this order, with the TurboSystem base add-in
            // before the GUI add-in built on it.
            Program.LoadAddins(app, typeof(Melmedex.TurboSystem.TSBase.TSBaseAddin).Assembly);
            Program.LoadAddins(app, typeof(Melmedex.TurboSystem.Gui.GuiAddin).Assembly);
            Program.LoadAddins(app, typeof(Melmedex.AnalysisSystems.Addin).Assembly);
        }

        /// <summary>
        /// Arguments alternate between name and value, so Invoke("X", "A", 1, "B", 2) sends {A: 1,
        /// B: 2}. A repeated name keeps its last value.
        /// </summary>
        private object Invoke(string name, params object[] arguments)
        {
            var dictionary = new Dictionary<string, object>();
            for (int i = 0; i < arguments.Length; i += 2) dictionary[(string)arguments[i]] = arguments[i + 1];
            return app.Invoke(name, dictionary);
        }

        /// <summary>
        /// FilePath is always sent, even as null when the operation takes no file. The command's
        /// result is cast to string.
        /// </summary>
        private string Choose(string operation, DataContainerReference component, string filePath = null)
        {
            return (string)Invoke("InvokeGuiOperation", "Name", operation, "Component", component, "FilePath", filePath);
        }

        /// <summary>
        /// Every call creates a new system from the template, so each use gives a separate cell.
        /// </summary>
        private DataContainerReference Cell(string template, string component)
        {
            return (DataContainerReference)Invoke("GetContainerForSystemComponent", "System", Invoke("CreateSystemFromTemplate", "TemplateName", template), "ComponentName", component);
        }

        /// <summary>
        /// Single throws unless the cell holds exactly one entity of the type.
        /// </summary>
        private DataReference Entity(DataContainerReference cell, string type) { return app.Project.GetDataReferencesByType(cell, type).Single(); }

        private object Get(DataReference entity, string property) { return app.Project.GetProperty(entity, property); }

        /// <summary>
        /// Container types are qualified with the base add-in's type name, so "TS Setup" finds
        /// cells that a GUI operation created.
        /// </summary>
        private List<DataContainerReference> Cells(string type) { return app.Project.GetContainersByType("Melmedex.TurboSystem.TSBase.TSBaseAddin:" + type).ToList(); }

        [Fact]
        public void EditOpensTheEditorOfTheSelectedCell()
        {
            // Each tuple gives a template, its component, the entity type the editor must bind,
            // and the form type expected to open.
            foreach (var (template, component, type, form) in new[] {
                ("VistaCPD", "Blade Design", "VistaCPDBladeDesign", typeof(Melmedex.TurboSystem.CPDGUI.GUIForm)),
                ("TurboSetup", "Turbo Setup", "TurboSetupProperties", typeof(Melmedex.TurboSystem.TurboSetupGUI.SetupForm)),
                ("PerformanceMap", "Performance Map", "PerformanceMapProperties", typeof(Melmedex.TurboSystem.PerformanceMapGUI.PerformanceMapForm)) })
            {
                var cell = Cell(template, component);
                Assert.Contains("Edit...", ((dynamic)Invoke("GetGuiOperations", "Component", cell))["Enabled"]);
                Choose("Edit...", cell);
                Assert.IsType(form, VistaEditorForm.LastShown);
                // The form's design must be the data object of this cell's entity, not a copy tied
                // to some other cell.
                Assert.Equal(Entity(cell, type), ((Melmedex.Core.DataModel.DataObjects.DataObject)VistaEditorForm.LastShown.Design).GetDataReference());
            }
        }

        private State StateOf(DataContainerReference cell)
        {
            // Only the first component in the container is checked.
            return ((ComponentState)Invoke("GetComponentState", "Component", ((IEnumerable<DataReference>)Invoke("GetComponentsForContainer", "Container", cell)).First())).State;
        }

        [Fact]
        public void CreateNewEntriesAreChosenByNameInTheStateTheirChecksNeed()
        {
            var cpd = Cell("VistaCPD", "Blade Design");
            Assert.Equal(State.Unattempted, StateOf(cpd));
            Assert.Equal("BladeEditor", Choose("Create New/Geometry", cpd));           // offered before the design's update

            var rtd = Cell("VistaRTD", "Blade Design");
            // The impeller number set here is traced through to the BladeGen case file below as
            // NumMainBlades = 13.
            Invoke("SetEntityProperty", "Entity", Entity(rtd, "VistaRTDBladeDesign"), "PropertyName", "ImpellerNumber", "Value", 13);
            Choose("Edit...", rtd);                                                   // its editor computes the design
            Assert.Equal(State.Unattempted, StateOf(rtd));
            // The RTD design stays Unattempted even after its editor ran, yet the BladeGen entry
            // is still offered.
            Assert.Equal("RTDtoNewBladeGen", Choose("Create New/BladeGen", rtd));
            // The new geometry cell is found by type, and its BGCaseFile property is followed to
            // the file's location.
            string caseFile = (string)Get((DataReference)Get(Entity(Cells("TS Geometry").Single(), "TurboGeometryProperties"), "BGCaseFile"), "Location");
            Assert.Contains("\tNumMainBlades = 13", File.ReadAllLines(caseFile));

            var system = Invoke("CreateSystemFromTemplate", "TemplateName", "VistaCCD (with CCM)");
            var ccd = (DataContainerReference)Invoke("GetContainerForSystemComponent", "System", system, "ComponentName", "Blade Design");
            var ccm = (DataContainerReference)Invoke("GetContainerForSystemComponent", "System", system, "ComponentName", "Blade Design CCM");
            // The Turbo Setup entry is refused while the CCD design has not been updated.
            Assert.Contains("not available", Assert.ThrowsAny<Exception>(() => Choose("Create New/Turbo Setup", ccd)).Message);
            Invoke("UpdateVistaToolsBladeDesign", "Container", ccd);
            Invoke("UpdateVistaToolsBladeDesign", "Container", ccm);
            Assert.Equal(State.UpToDate, StateOf(ccm));
            Assert.Equal("VistaToolsToNewTurboSetup", Choose("Create New/Turbo Setup", ccd));   // offered once it is up to date
            var setup = Entity(Cells("TS Setup").Single(), "TurboSetupProperties");
            // Omega is compared in rev/min to 3 decimal places, so the setup takes the design's
            // speed over.
            Assert.Equal(((Quantity)Get(Entity(ccd, "VistaCCDBladeDesign"), "Omega")).GetConvertedValue("rev min^-1"), ((Quantity)Get(setup, "Omega")).GetConvertedValue("rev min^-1"), 3);

            Invoke("UpdateVistaToolsBladeDesign", "Container", ccd);
            Assert.Equal(State.RefreshRequired, StateOf(ccm));                           // its upstream changed since its update
        }

        [Fact]
        public void ImportBladeGenFileReadsTheVistaBlockIntoTheCell()
        {
            var rtd = Cell("VistaRTD", "Blade Design");
            Directory.CreateDirectory(directory);
            string file = Path.Combine(directory, "rtd.bgd");
            // A BladeGen file whose block after the $$$VistaRTD marker holds the design values.
            // The test checks only the 50000 rev/min speed and the impeller number 11.
            File.WriteAllText(file, string.Join("\n", "BladeGen case", "$$$VistaRTD", "15.0", "50000", "1100", "400", "3.5", "0.8", "0.7", "1.2", "# geometry", "0.3", "11",
                "17", "1.5", "1.0", "0", "3", "1005", "287", "#True#", "40", "1", "0.85", "1", "-20", "70", ""));
            Choose("Import BladeGen File...", rtd, file);
            var design = Entity(rtd, "VistaRTDBladeDesign");
            Assert.Equal(11, Get(design, "ImpellerNumber"));
            Assert.Equal(50000, ((Quantity)Get(design, "Omega")).GetConvertedValue("rev min^-1"), 3);
        }

        [Fact]
        public void ImportExistingCaseTakesTheChosenRowOfANeutralDataFile()
        {
            var configuration = ApplicationConfiguration.DefaultConfiguration;
            string installRoot = configuration.WorkbenchInstallRootDirectoryPath;
            // The default configuration is shared by all tests, so the finally block restores its
            // install root.
            configuration.WorkbenchInstallRootDirectoryPath = Environment.GetEnvironmentVariable("CFX_PROGRAMS_DIR");   // where NDFUserIO is found
            try
            {
                var blade = Cell("BladeGen", "Blade Design");
                Directory.CreateDirectory(directory);
                string ndf = Path.Combine(directory, "stage.ndf");
                // The file holds two blade rows, rotor with 7 blades and stator with 11. Choosing
                // "stator" must give 11 in the case file.
                File.WriteAllText(ndf, "NDF\nBladerow: rotor\n\tNumMainBlades = 7\nEnd Bladerow\nBladerow: stator\n\tNumMainBlades = 11\nEnd Bladerow\n");
                // Choice names the blade row to keep, and Choose has no parameter for it, so the
                // operation is invoked directly.
                Invoke("InvokeGuiOperation", "Name", "Import Existing Case...", "Component", blade, "FilePath", ndf, "Choice", "stator");
                string caseFile = (string)Get((DataReference)Get(Entity(blade, "TurboGeometryProperties"), "BGCaseFile"), "Location");
                Assert.Contains("\tNumMainBlades = 11", File.ReadAllLines(caseFile));
                Assert.False(File.Exists(Path.Combine(Path.GetDirectoryName(caseFile), "stage_rotor.bgd")));   // the row not chosen is deleted
            }
            finally { configuration.WorkbenchInstallRootDirectoryPath = installRoot; }
        }

        [Fact]
        public void CaseFileAndOperatingPointsGoOutOfAndBackIntoATurboSetup()
        {
            var ccd = Cell("VistaCCD", "Blade Design");
            Invoke("UpdateVistaToolsBladeDesign", "Container", ccd);
            // The setup cell exists only after the CCD design is updated and this entry is chosen.
            Choose("Create New/Turbo Setup", ccd);
            var setup = Cells("TS Setup").Single();
            string file = Path.Combine(directory, "setup.tst");
            Choose("Write Case File...", setup, file);
            // The written file is XML-like text that carries the rotational direction.
            Assert.Contains("<RotationalDirection>", File.ReadAllText(file));

            var other = Cell("TurboSetup", "Turbo Setup");
            // Reading the file into a separate, new TurboSetup cell must bring across the same
            // speed.
            Choose("Read Case File...", other, file);
            Assert.Equal(((Quantity)Get(Entity(setup, "TurboSetupProperties"), "Omega")).GetConvertedValue("rev min^-1"),
                         ((Quantity)Get(Entity(other, "TurboSetupProperties"), "Omega")).GetConvertedValue("rev min^-1"), 3);

            Assert.DoesNotContain("Write Operating Points (Beta)", ((dynamic)Invoke("GetGuiOperations", "Component", setup))["Visible"]);
            Invoke("WriteOperatingPointsToParameterManager", "Container", setup);      // the entry is never shown: its command
            // Writing the operating points must leave at least one parameter in the parameter
            // manager.
            Assert.NotEmpty((System.Collections.IEnumerable)Invoke("GetAllParameters"));
            // Reading the points back is only checked to run without throwing.
            Invoke("ReadOperatingPointsFromParameterManager", "Container", setup);
        }

        [Fact]
        public void ReinitializeKeepsTheMeshsBladeRow()
        {
            Choose("Create New/Turbomachinery Fluid Flow", Cell("TurboSetup", "Turbo Setup"));   // its mesh has initialization CCL
            var mesh = Cells("TS Mesh").Single();
            // The first data reference of the new mesh cell is used as its properties entity.
            var properties = app.Project.GetAllDataReferences(mesh)[0];
            // Blade row 2 must survive Reinitialize, which the prefix "Row2" below confirms.
            app.Project.SetProperty(properties, "SelectedBladerowNum", 2);
            Choose("Reinitialize", mesh);
            Assert.Equal("Row2", Get(properties, "MeshNamePrefix"));
            Assert.Equal(true, Get(properties, "IgnoreBladeNamesInINF"));
        }
    }
}
