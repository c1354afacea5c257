// Tests of the TurboSystem add-in's BladeGen and TurboGrid cells through the host stand-in, with the programs
// stand-in (stubs/Programs/TurboSystem) as their external programs.
using System;
using System.IO;
using System.Linq;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.TurboSystem.TSBase.Data;
using Xunit;

namespace TurboSystem.Tests
{
    /// <summary>
    /// xunit builds a new instance of this class for each test, so each test gets a fresh host with
    /// its own temporary directory. Containers and files made by one test never reach another.
    /// Parallel runs are turned off in the host helper's assembly attribute, and that matters here
    /// because the host constructor changes process-wide environment variables and configuration.
    /// </summary>
    public class TurboSystemMeshTests
    {
        /// <summary>
        /// A minimal case: seven main blades in millimetres, a two-point hub and shroud curve, and
        /// a straight leading edge at axial position 2. The tests expect the 7 back as the mesh's
        /// blade-set count, and they swap "= 7" for "= 11" to tell a second row apart. The last
        /// element is an empty string, so string.Join ends the text with a newline, and "End
        /// Bladerow" appended later lands on its own line.
        /// </summary>
        static readonly string Case = string.Join("\n", "BladeGen case", "Begin Model", "\tNumMainBlades = 7", "\tGeometryUnits=MM", "End Model",
            "Begin Meridional", "\tBegin HubCurve", "\t\t( 0, 10 )", "\t\t( 20, 12 )", "\tEnd HubCurve", "\tBegin ShroudCurve", "\t\t( 0, 30 )",
            "\t\t( 20, 28 )", "\tEnd ShroudCurve", "\tBegin LeadingEdgeCurve", "\t\t( 2, 10 )", "\t\t( 2, 30 )", "\tEnd LeadingEdgeCurve", "End Meridional", "");

        /// <summary>
        /// Made anew for each test; every file WriteCase writes lies below its directory.
        /// </summary>
        readonly TurboSystemHost host;

        /// <summary>
        /// Loads the analysis-systems add-in on top of the one the host already loaded, so the
        /// Geometry container made downstream by CreateGeometryFromBladeDesign can be found.
        /// </summary>
        public TurboSystemMeshTests()
        {
            host = new TurboSystemHost();
            // the Geometry system the geometry commands create downstream
            Melmedex.Host.Program.LoadAddins(host.App, typeof(Melmedex.AnalysisSystems.Addin).Assembly);
        }

        /// <summary>
        /// Writes the text to &lt;host directory&gt;/input/&lt;name&gt; and returns the full path.
        /// The folder is made on first use, and writing the same name again overwrites the file.
        /// The default name ends in .bgd; a .txt name is refused by the import, as one test checks.
        /// </summary>
        string WriteCase(string text, string name = "rotor.bgd")
        {
            string file = Path.Combine(host.Directory, "input", name);
            Directory.CreateDirectory(Path.GetDirectoryName(file));
            File.WriteAllText(file, text);
            return file;
        }

        /// <summary>
        /// Follows a file-reference property to that file's Location. If the property holds no file
        /// it returns null, so a caller can assert on an unset file without an exception.
        /// </summary>
        string Location(DataReference entity, string fileProperty)
        {
            var file = (DataReference)host.Get(entity, fileProperty);
            return file == null ? null : (string)host.Get(file, "Location");
        }

        /// <summary>
        /// The TurboGeometryProperties entity of a blade design container; BGCaseFile is read from
        /// it.
        /// </summary>
        DataReference Geometry(DataContainerReference blade) { return (DataReference)host.Invoke("GetTurboGeometryProperties", "Container", blade); }

        /// <summary>
        /// Makes a BladeGen system whose name is taken from the template and imports Case into it.
        /// The import returns the blade-row names still to choose from. An empty array means the
        /// case was taken at once, which is what happens for a plain .bgd file.
        /// </summary>
        DataContainerReference ImportedBlade()
        {
            var blade = host.CreateCell("BladeGen", "Blade Design");
            Assert.Empty((string[])host.Invoke("ImportBladeGenCase", "Container", blade, "FilePath", WriteCase(Case)));
            return blade;
        }

        /// <summary>
        /// Takes the last container whose type ends in ":TS Mesh"; the tests rely on the cell just
        /// made by CreateNewBladeMesh being listed last. Last throws if no mesh container exists.
        /// </summary>
        DataContainerReference NewestMeshCell()
        {
            var project = host.App.RootContext.Project;
            return project.GetContainers().Last(c => project.GetContainerType(c).EndsWith(":TS Mesh"));
        }

        [Fact]
        public void ImportedCaseIsMeshedThroughItsInfFile()
        {
            var blade = ImportedBlade();
            // The case is stored under the name it was imported with.
            Assert.Equal("rotor.bgd", Path.GetFileName(Location(Geometry(blade), "BGCaseFile")));
            host.Invoke("UpdateBladeDesign", "Container", blade);
            host.Invoke("CreateNewBladeMesh", "Container", blade);
            var mesh = NewestMeshCell();
            host.Invoke("UpdateTurboGridMesh", "Container", mesh);
            var turboMesh = (DataReference)host.Invoke("GetTurboMeshEntity", "Container", mesh);
            var lines = File.ReadAllLines(Location(turboMesh, "DEFFile"));
            // BladeGen wrote the INF of the case, TurboGrid read it and meshed its seven blades
            Assert.EndsWith(".inf", lines[1]);
            Assert.Contains("Number of Blade Sets: 7", lines);
            // Substring(10) skips the first ten characters of that DEF line. The base name of what
            // is left prefixes the hub curve file the DEF must list, so a remainder of dir/x.inf
            // gives x_HubCurve.crv.
            Assert.Contains("Hub Data File: " + Path.GetFileNameWithoutExtension(lines[1].Substring(10)) + "_HubCurve.crv", lines);
        }

        [Fact]
        public void MeshWithInitializationCclIsUpdatedThroughItsEditor()
        {
            var blade = ImportedBlade();
            host.Invoke("CreateNewBladeMesh", "Container", blade);
            var mesh = NewestMeshCell();
            // as a Turbomachinery Fluid Flow system made from a turbo setup initialises its mesh cell
            host.Invoke("CFX.SetInitCCL", "Container", mesh, "Command", "MESH DATA:\n  Target Mesh Node Count = 250000\nEND\n");
            host.Invoke("UpdateTurboGridMesh", "Container", mesh);
            var turboMesh = (DataReference)host.Invoke("GetTurboMeshEntity", "Container", mesh);
            Assert.Contains("  Target Mesh Node Count = 250000", File.ReadAllLines(Location(turboMesh, "DEFFile")));
            // the editor opened for the update was closed again (the cell's Exit)
            Assert.False(host.App.RootContext.Project.Bind<TurboMesh>(turboMesh).EditorOpen());
        }

        [Fact]
        public void DuplicatedMeshUserDataHoldsTheEditorsStates()
        {
            var blade = ImportedBlade();
            host.Invoke("CreateNewBladeMesh", "Container", blade);
            var mesh = NewestMeshCell();
            host.Invoke("UpdateTurboGridMesh", "Container", mesh);
            var target = host.CreateCell("TurboGrid", "Turbo Mesh", "Target");
            host.Invoke("DuplicateTurboMeshUserData", "Container", target, "SourceContainer", mesh);
            Assert.Contains("> readinf filename = ", (string)host.Get((DataReference)host.Invoke("GetTurboMeshEntity", "Container", target), "GeneralState"));
        }

        [Fact]
        public void ImportRefusesExistingDataAndUnknownFiles()
        {
            var blade = ImportedBlade();
            // WriteCase overwrites the same rotor.bgd, so the refusal comes from the container's
            // state and not from the file.
            var again = Assert.Throws<CommandFailedException>(() => host.Invoke("ImportBladeGenCase", "Container", blade, "FilePath", WriteCase(Case)));
            Assert.Contains("data already exists", again.Message);
            var other = host.CreateCell("BladeGen", "Blade Design", "Other");
            var unknown = Assert.Throws<CommandFailedException>(() => host.Invoke("ImportBladeGenCase", "Container", other, "FilePath", WriteCase(Case, "rotor.txt")));
            Assert.Contains("not recognized", unknown.Message);
        }

        [Fact]
        public void BladeGenFileImportsToANewSystem()
        {
            host.Invoke("ImportBladeGenFileToNewSystemCommand", "FilePath", WriteCase(Case, "impeller.bgd"));
            var project = host.App.RootContext.Project;
            var blade = project.GetContainers().Single(c => project.GetContainerType(c).EndsWith(":TS Geometry"));
            Assert.Equal(Case, File.ReadAllText(Location(Geometry(blade), "BGCaseFile")));
        }

        [Fact]
        public void NeutralDataFileRowsAreOfferedAndTheSelectedOneImported()
        {
            var configuration = Melmedex.Utilities.ApplicationConfiguration.DefaultConfiguration;
            string installRoot = configuration.WorkbenchInstallRootDirectoryPath;
            // NDFUserIO is found below the install root (root + @"\aisol\bin\winx64\NDFUserIO.exe"; Mono takes the backslashes
            // as separators): here a folder holding the programs stand-in's copy
            string root = Path.Combine(host.Directory, "install");
            Directory.CreateDirectory(Path.Combine(root, "aisol", "bin", "winx64"));
            // The executable is copied from the folder the host constructor put in
            // CFX_PROGRAMS_DIR, so that variable is already set when this line runs.
            File.Copy(Path.Combine(Environment.GetEnvironmentVariable("CFX_PROGRAMS_DIR"), "aisol", "bin", "winx64", "NDFUserIO.exe"), Path.Combine(root, "aisol", "bin", "winx64", "NDFUserIO.exe"));
            configuration.WorkbenchInstallRootDirectoryPath = root;
            try
            {
                var blade = host.CreateCell("BladeGen", "Blade Design");
                // Builds a two-row NDF. Each row wraps Case between a Bladerow header and End
                // Bladerow, and the stator's copy says "= 11" so the chosen row can be recognised.
                string ndf = WriteCase("NDF\nBladerow: rotor\n" + Case + "End Bladerow\nBladerow: stator\n" + Case.Replace("= 7", "= 11") + "End Bladerow\n", "stage.ndf");
                // With two rows the import returns their names and sets no case file yet; the case
                // comes only with ImportSelectedBladerow.
                var rows = (string[])host.Invoke("ImportBladeGenCase", "Container", blade, "FilePath", ndf);
                Assert.Equal(new[] { "rotor", "stator" }, rows);
                Assert.Null(host.Get(Geometry(blade), "BGCaseFile"));
                host.Invoke("ImportSelectedBladerow", "Container", blade, "Filename", "stage_stator.bgd");   // <case>_<row>.bgd, as 006 names it
                Assert.Contains("\tNumMainBlades = 11", File.ReadAllLines(Location(Geometry(blade), "BGCaseFile")));

                var single = host.CreateCell("BladeGen", "Blade Design", "Single");
                // A single-row NDF needs no choice: the import returns no names and stores the
                // case at once. Here the file and the row are both called rotor, hence rotor.bgd.
                Assert.Empty((string[])host.Invoke("ImportBladeGenCase", "Container", single, "FilePath", WriteCase("NDF\nBladerow: rotor\n" + Case + "End Bladerow\n", "rotor.ndf")));
                Assert.Equal("rotor.bgd", Path.GetFileName(Location(Geometry(single), "BGCaseFile")));
            }
            finally { configuration.WorkbenchInstallRootDirectoryPath = installRoot; }
        }

        [Fact]
        public void MeshCellLoadsAnInfFileOnlyWithoutUpstreamGeometry()
        {
            var blade = ImportedBlade();
            host.Invoke("CreateNewBladeMesh", "Container", blade);
            var linked = NewestMeshCell();
            string inf = WriteCase("Number of Blade Sets: 3\n", "loose.inf");
            var refused = Assert.Throws<CommandFailedException>(() => host.Invoke("ImportBladeGenInfoToTurboMesh", "Container", linked, "FileName", inf));
            Assert.Contains("existing upstream geometry link", refused.Message);

            var loose = host.CreateCell("TurboGrid", "Turbo Mesh", "Loose");
            host.Invoke("ImportBladeGenInfoToTurboMesh", "Container", loose, "FileName", inf);
            var files = (System.Collections.IEnumerable)host.Invoke("GetFilesForContainer", "Container", loose);
            Assert.Contains(inf, files.Cast<DataReference>().Select(f => (string)host.Get(f, "Location")));
        }

        [Fact]
        public void ReinitializeKeepsTheSelectedBladeRowAndNamesTheMeshAfterIt()
        {
            var mesh = host.CreateCell("TurboGrid", "Turbo Mesh");
            var turboMesh = (DataReference)host.Invoke("GetTurboMeshEntity", "Container", mesh);
            host.Set(turboMesh, "SelectedBladerowNum", 2);
            host.Set(turboMesh, "InletBlock", false);
            host.Invoke("ReinitializeTurboGridMesh", "Container", mesh);
            Assert.Equal(2, host.Get(turboMesh, "SelectedBladerowNum"));
            Assert.Equal("Row2", host.Get(turboMesh, "MeshNamePrefix"));
            Assert.Equal(true, host.Get(turboMesh, "InletBlock"));
        }

        [Fact]
        public void VistaDesignIsExportedToBladeGenAndToGeometry()
        {
            var rtd = host.CreateCell("VistaRTD", "Blade Design");
            host.Invoke("UpdateVistaToolsBladeDesign", "Container", rtd);
            var blade = (DataContainerReference)host.Invoke("CreateBladeDesignFromVistaTools", "Container", rtd);
            var model = File.ReadAllLines(Location(Geometry(blade), "BGCaseFile"));
            var design = (DataReference)host.Invoke("GetVistaRTDProperties", "Container", rtd);
            Assert.Contains("\tNumMainBlades = " + host.Get(design, "ImpellerNumber"), model);
            Assert.Contains("\tBegin HubCurve", model);

            host.Invoke("CreateGeometryFromBladeDesign", "Container", blade);
            var project = host.App.RootContext.Project;
            // The newest container named Geometry is the one just created.
            var geometry = project.GetContainers().Last(c => c.BaseName == "Geometry");
            // The cell properties come back as a dictionary whose Scripts entry is a list of
            // strings. The last script must load the exported case file by its location.
            var scripts = (System.Collections.Generic.List<string>)((System.Collections.Generic.Dictionary<string, object>)host.Invoke("GetAnalysisCellProperties", "Container", geometry))["Scripts"];
            Assert.Contains("bg.CreateComponentByBGD(\"" + Location(Geometry(blade), "BGCaseFile") + "\");", scripts.Last());
        }

        [Fact]
        public void VistaRtdBlockOfABladeGenFileBecomesTheDesignInputs()
        {
            var rtd = host.CreateCell("VistaRTD", "Blade Design");
            string block = string.Join("\n", "BladeGen case", "$$$VistaRTD", "15.0", "50000", "1100", "400", "3.5", "0.8", "0.7", "1.2", "# geometry", "0.3", "11",
                "17", "1.5", "1.0", "0", "3", "1005", "287", "#True#", "40", "1", "0.85", "1", "-20", "70", "");
            host.Invoke("ImportBladeGenFileToVistaTools", "Container", rtd, "FileName", WriteCase(block));
            var design = (DataReference)host.Invoke("GetVistaRTDProperties", "Container", rtd);
            Assert.Equal(11, host.Get(design, "ImpellerNumber"));
            Assert.Equal(1.2, ((Melmedex.Core.Units.Quantity)host.Get(design, "MassFlow")).GetConvertedValue("kg s^-1"), 6);
            Assert.Equal(400000, ((Melmedex.Core.Units.Quantity)host.Get(design, "StagPressure")).GetConvertedValue("Pa"), 6);
            Assert.Equal(70, ((Melmedex.Core.Units.Quantity)host.Get(design, "Alpha3User")).GetConvertedValue("degree"), 6);

            // A plain case without the block is refused.
            var noBlock = Assert.Throws<CommandFailedException>(() => host.Invoke("ImportBladeGenFileToVistaTools", "Container", rtd, "FileName", WriteCase(Case, "plain.bgd")));
            Assert.Contains("No VistaRTD data", noBlock.Message);
            // The pattern "\n11\n" matches only the line holding exactly 11, so the other values
            // stay as they were. The one-vane import is refused, and ImpellerNumber still reads
            // 11, so a refused import leaves the earlier inputs untouched.
            var oneVane = Assert.Throws<CommandFailedException>(() => host.Invoke("ImportBladeGenFileToVistaTools", "Container", rtd, "FileName", WriteCase(block.Replace("\n11\n", "\n1\n"), "vane.bgd")));
            Assert.Contains("number of impeller vanes", oneVane.Message);
            Assert.Equal(11, host.Get(design, "ImpellerNumber"));
        }

        [Fact]
        public void MeshingAndSetupCclFollowTheDesignAndTheTurboSetup()
        {
            var project = host.App.RootContext.Project;
            var setup = project.Bind<TurboSetup>((DataReference)host.Invoke("GetTurboSetupProperties", "Container", host.CreateCell("TurboSetup", "Turbo Setup")));
            setup.MeshNodeCount = 250000;
            setup.ComponentConfig = Melmedex.TurboSystem.VistaCommonTools.TurboSetupTypes.ComponentConfigType.Blade2P;
            setup.UseTipClearance = true;
            setup.TipConfig = Melmedex.TurboSystem.VistaCommonTools.VistaCommonTypes.ImpellerType.Unshrouded;
            string ccl = setup.tgCCL();
            // The builder ends its lines in CRLF.
            Assert.Contains("Target Mesh Node Count = 250000\r\n", ccl);
            // one tip clearance block per blade of the passage: main blade and two splitters
            Assert.Equal(3, ccl.Split(new[] { "BLADE MESH DATA:Blade " }, StringSplitOptions.None).Length - 1);
            // With a shrouded tip no BLADE MESH DATA block is written at all, even though
            // UseTipClearance is still true.
            setup.TipConfig = Melmedex.TurboSystem.VistaCommonTools.VistaCommonTypes.ImpellerType.Shrouded;
            Assert.DoesNotContain("BLADE MESH DATA", setup.tgCCL());
            // A configuration value the builder does not handle must raise a user-readable failure
            // instead of returning CCL.
            setup.ComponentConfig = (Melmedex.TurboSystem.VistaCommonTools.TurboSetupTypes.ComponentConfigType)7;
            Assert.Throws<UserReadableFailureException>(() => setup.tgCCL());

            var ccd = project.Bind<VistaCCDBladeDesign>((DataReference)host.Invoke("GetVistaCCDProperties", "Container", host.CreateCell("VistaCCD", "Blade Design")));
            ccd.D5 = new Melmedex.Core.Units.Quantity(100, "mm");
            // With D5 at 100 mm, the requested ART's middle value must read 55.00 mm, in exactly
            // this format.
            Assert.Contains("Requested ART = 0.0 [mm],55.00 [mm],0.0 [degree]", ccd.tgCCL());
            ccd.MassFlow = new Melmedex.Core.Units.Quantity(2, "kg s^-1");
            ccd.NMain = 10;
            // A mass flow of 2 kg/s with NMain 10 gives 2 / 10 = 0.2, printed with eight decimals,
            // so the value is divided by NMain.
            Assert.Contains("Mass Flow Rate = 0.20000000 [kg s^-1]", ccd.cfxCCL());
        }

        [Fact]
        public void GeometryRefusesCasesTheGeometryEditorCannotTake()
        {
            var blade = host.CreateCell("BladeGen", "Blade Design");
            host.Invoke("ImportBladeGenCase", "Container", blade, "FilePath", WriteCase(Case.Replace("End Meridional", "End Meridional\nBegin Blade\n\tHorizDim=PercentCamber\nEnd Blade")));
            var refused = Assert.Throws<CommandFailedException>(() => host.Invoke("CreateGeometryFromBladeDesign", "Container", blade));
            Assert.Contains("%Cam vs %Cam", refused.Message);
        }
    }
}
