// Tests of the TurboSystem add-in's downstream systems, turbo setup case files, operating points and parameters,
// performance map results and updates through the host stand-in, with the AnalysisSystems stand-in making the
// downstream cells.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.Units;
using Xunit;

namespace TurboSystem.Tests
{
    /// <summary>
    /// Tests the TurboSystem add-in end to end by calling its commands by name through host.Invoke
    /// with name/value pairs, then checking cell properties with host.Get and host.Set and checking
    /// the project's containers and design points. xUnit builds a new instance of the class for
    /// each test, so each test gets its own host, its own temporary directory and its own project.
    /// Most tests start from the Setup helper, which writes an XML turbo setup case and reads it
    /// into a new cell. Flow and Points then read speed lines, flows and operating points back from
    /// that cell's properties. Tests on downstream systems start from a VistaCCD or VistaRTD blade
    /// design instead.
    /// </summary>
    public class TurboSystemFlowTests
    {
        readonly TurboSystemHost host;

        public TurboSystemFlowTests()
        {
            host = new TurboSystemHost();
            // The AnalysisSystems add-in is loaded into the same application, after the host is
            // built, so the downstream cells that the TurboSystem commands create can be made.
            Melmedex.Host.Program.LoadAddins(host.App, typeof(Melmedex.AnalysisSystems.Addin).Assembly);
            // The environment variable is process-wide, so each test instance points it at a
            // templates folder under its own temporary directory, replacing the previous test's
            // value.
            Environment.SetEnvironmentVariable("CFX_USER_TEMPLATES", Path.Combine(host.Directory, "templates"));
        }

        /// <summary>
        /// Runs the design's update before returning, so the VistaCCD cell holds computed results
        /// before any downstream system is created from it.
        /// </summary>
        DataContainerReference Ccd()
        {
            var ccd = host.CreateCell("VistaCCD", "Blade Design", "CCD");
            host.Invoke("UpdateVistaToolsBladeDesign", "Container", ccd);
            return ccd;
        }

        /// <summary>
        /// Looks up one component container of a system by its component name, such as "Setup",
        /// "Turbo Mesh" or "Results".
        /// </summary>
        DataContainerReference Cell(object system, string component)
        {
            return (DataContainerReference)host.Invoke("GetContainerForSystemComponent", "System", system, "ComponentName", component);
        }

        /// <summary>
        /// Gives the analysis cell's property dictionary, which the tests index by keys such as
        /// "MassFlow", "Scripts" and "InitCCL".
        /// </summary>
        Dictionary<string, object> Props(DataContainerReference cell)
        {
            return (Dictionary<string, object>)host.Invoke("GetAnalysisCellProperties", "Container", cell);
        }

        /// <summary>A turbo setup cell read from a case with these speed lines (speed in percent, flows in kg/s).</summary>
        DataContainerReference Setup(out DataReference setup, params double[][] speedlines)
        {
            // In each speed line array, element 0 is the speed percent and goes into the value
            // attribute; the rest are mass flows. For example {100, 0.9, 1.1} becomes value="100"
            // with MinFlow 0.1, MaxFlow 2 and two MassFlowRate elements. The base duty is always
            // 30000 rev/min at 1.2 kg/s.
            var cell = host.CreateCell("TurboSetup", "Turbo Setup", "TS");
            setup = (DataReference)host.Invoke("GetTurboSetupProperties", "Container", cell);
            // Every call overwrites the same case.xml, which is why it is read into the cell at
            // once, below.
            string file = Path.Combine(host.Directory, "case.xml");
            // The host directory may not exist yet; CreateDirectory does nothing if it already
            // does.
            Directory.CreateDirectory(host.Directory);
            File.WriteAllText(file, "<TurboSetup><BaseDuty><RotationalSpeed>30000 [rev min^-1]</RotationalSpeed><MassFlowRate>1.2 [kg s^-1]</MassFlowRate></BaseDuty><Speedlines>"
                + string.Concat(speedlines.Select(l => "<RotationalSpeed value=\"" + l[0] + "\"><MinFlow>0.1 [kg s^-1]</MinFlow><MaxFlow>2 [kg s^-1]</MaxFlow>"
                    + string.Concat(l.Skip(1).Select(f => "<MassFlowRate>" + f + " [kg s^-1]</MassFlowRate>")) + "</RotationalSpeed>"))
                + "</Speedlines></TurboSetup>");
            host.Invoke("ReadTurboSetupFile", "Container", cell, "Filename", file);
            return cell;
        }

        /// <summary>
        /// Speed and flow numbers are 1-based in property names: Flow(setup, 1, 2) reads
        /// "Speed1MassFlow2" and converts it to kg/s.
        /// </summary>
        double Flow(DataReference setup, int speed, int flow) { return ((Quantity)host.Get(setup, "Speed" + speed + "MassFlow" + flow)).GetConvertedValue("kg s^-1"); }

        /// <summary>
        /// The outer list is per speed line and the inner list per flow, with 0-based indices and
        /// null where a flow has no design point. So points[1][0] matches Flow(setup, 2, 1).
        /// </summary>
        List<List<DataReference>> Points(DataReference setup) { return (List<List<DataReference>>)host.Get(setup, "OperatingPts"); }

        [Fact]
        public void DesignHandsItsOperatingDataAndGeometryToTheDownstreamSystems()
        {
            // The blade design needs an update before the throughflow, turbo setup and TF systems
            // can be created from it.
            var ccd = Ccd();
            var design = (DataReference)host.Invoke("GetVistaCCDProperties", "Container", ccd);
            host.Set(design, "MassFlow", "0.8 [kg s^-1]");
            host.Invoke("CreateThroughflowFromVistaTools", "Container", ccd);
            // Takes the newest "Setup" container, assuming containers are listed in creation order
            // so the throughflow's setup comes last.
            var system = host.App.Project.GetContainers().Last(c => c.BaseName == "Setup");
            Assert.Equal(0.8, ((Quantity)Props(system)["MassFlow"]).GetConvertedValue("kg s^-1"), 6);
            var geometry = host.App.Project.GetContainers().Last(c => c.BaseName == "Geometry");
            // Single also checks that the geometry holds exactly one script.
            Assert.Contains("var MachineType = 1;", ((List<string>)Props(geometry)["Scripts"]).Single());   // the compressor's script

            var ts = (DataContainerReference)host.Invoke("CreateTurboSetupFromVistaTools", "Container", ccd);
            var tff = host.Invoke("CreateTurboflowFromTurboSetup", "Container", ts);
            Assert.Contains("FLOW:", (string)Props(Cell(tff, "Setup"))["InitCCL"]);
            var mesh = (DataReference)host.Invoke("GetTurboMeshEntity", "Container", Cell(tff, "Turbo Mesh"));
            // The mesh prefix is "Row" followed by the selected blade row number, e.g. 1 gives
            // "Row1".
            Assert.Equal("Row" + host.Get(mesh, "SelectedBladerowNum"), host.Get(mesh, "MeshNamePrefix"));

            // the Vista TF system's geometry is linked in as a source of its setup
            host.Invoke("CreateTFFromVistaTools", "Container", ccd);
            // The same last-created lookup now returns the Vista TF system's setup, created after
            // the throughflow one.
            var tfSetup = host.App.Project.GetContainers().Last(c => c.BaseName == "Setup");
            var sources = (Melmedex.ProjectSchematic.SourceContainerDictionary)host.Invoke("GetSourcesForContainer", "Container", tfSetup);
            Assert.Equal("Geometry", sources["Geometry"].Single().BaseName);
        }

        [Fact]
        public void RadialSpanwiseDistributionIsTheOnlyOneInTheBladeFileOfAnRtdDesign()
        {
            // Only the radial option is set before the update, so the blade case file is built
            // from that choice.
            var rtd = host.CreateCell("VistaRTD", "Blade Design", "RTD");
            var design = (DataReference)host.Invoke("GetVistaRTDProperties", "Container", rtd);
            host.Set(design, "SpanwiseDistributionOption", Melmedex.TurboSystem.VistaCommonTools.VistaRTDOptionTypes.SpanwiseDistributionType.Radial);
            host.Invoke("UpdateVistaToolsBladeDesign", "Container", rtd);
            var blade = (DataContainerReference)host.Invoke("CreateBladeDesignFromVistaTools", "Container", rtd);
            var caseFile = (DataReference)host.Get((DataReference)host.Invoke("GetTurboGeometryProperties", "Container", blade), "BGCaseFile");
            // Keeps the lines from "Begin AngleDefinition" up to, but not including, "End
            // AngleDefinition".
            var angles = File.ReadAllLines((string)host.Get(caseFile, "Location")).SkipWhile(l => l.Trim() != "Begin AngleDefinition").TakeWhile(l => l.Trim() != "End AngleDefinition");
            // Requires exactly one SpanwiseDistribution line in that block, and that it reads
            // Radial.
            Assert.Equal(new[] { "SpanwiseDistribution=Radial" }, angles.Select(l => l.Trim()).Where(l => l.StartsWith("SpanwiseDistribution")));
        }

        [Fact]
        public void DownstreamSystemsNeedAWindowsPlatform()
        {
            var ccd = Ccd();
            // The platform lives in a shared default configuration, so the finally block sets it
            // back to "Win64" even when an assertion fails.
            Melmedex.Utilities.ApplicationConfiguration.DefaultConfiguration.Platform = "Linux64";
            try
            {
                int before = host.App.Project.GetContainers().Count;
                // ThrowsAny accepts any exception type; the message is checked on the inner
                // exception when there is one, since the command call may wrap it.
                var e = Assert.ThrowsAny<Exception>(() => host.Invoke("CreateTFFromVistaTools", "Container", ccd));
                Assert.Contains("only available on Windows", e.InnerException?.Message ?? e.Message);
                // The refused command must leave no partly created containers behind.
                Assert.Equal(before, host.App.Project.GetContainers().Count);
            }
            finally { Melmedex.Utilities.ApplicationConfiguration.DefaultConfiguration.Platform = "Win64"; }
        }

        [Fact]
        public void CaseFileRoundTripKeepsSpeedLinesAndDropsEmptyFlows()
        {
            DataReference setup;
            // Two speed lines: 100% with three flows and 80% with two.
            var cell = Setup(out setup, new[] { 100, 0.9, 1.1, 1.3 }, new[] { 80, 0.7, 0.95 });
            // Zeroing flow 2 of speed 1 (1.1) empties it, so the written file keeps only 0.9 and
            // 1.3 for that line.
            host.Set(setup, "Speed1MassFlow2", "0 [kg s^-1]");
            string written = Path.Combine(host.Directory, "written.xml");
            host.Invoke("WriteTurboSetupFile", "Container", cell, "Filename", written);

            var other = host.CreateCell("TurboSetup", "Turbo Setup", "TS");
            var copy = (DataReference)host.Invoke("GetTurboSetupProperties", "Container", other);
            host.Invoke("ReadTurboSetupFile", "Container", other, "Filename", written);
            Assert.Equal(2, host.Get(copy, "NSpeeds"));
            // Three flows minus the emptied one leaves 2, and 1.3 moves from flow 3 to flow 2.
            Assert.Equal(2, host.Get(copy, "NFlow1"));   // the emptied flow is not written
            Assert.Equal(1.3, Flow(copy, 1, 2), 6);
            Assert.Equal(0.95, Flow(copy, 2, 2), 6);
            // Omega comes from the base duty's 30000 rev/min, not from a speed line percent.
            Assert.Equal(30000, ((Quantity)host.Get(copy, "Omega")).GetConvertedValue("rev min^-1"), 6);
        }

        [Fact]
        public void CaseWithTooManySpeedLinesIsRefused()
        {
            DataReference setup;
            // Sixteen speed lines, each with one flow of 0.5, numbered 1 to 16.
            var lines = Enumerable.Range(1, 16).Select(i => new double[] { i, 0.5 }).ToArray();
            var e = Assert.ThrowsAny<Exception>(() => Setup(out setup, lines));
            // The text is searched in e.ToString(), which includes inner exceptions, so the
            // message is found even when it is wrapped.
            Assert.Contains("Too many Rotational Speeds", e.ToString());
        }

        [Fact]
        public void ReadingACaseLeavesNoSpeedLineOfTheCaseReadBefore()
        {
            DataReference setup;
            var cell = Setup(out setup, new[] { 100, 0.9, 1.1, 1.3 }, new[] { 90, 0.5, 0.6 });
            string smaller = Path.Combine(host.Directory, "smaller.xml");
            // The second case has no base duty and no flow limits: one 70% speed line with flows 2
            // and 2.5.
            File.WriteAllText(smaller, "<TurboSetup><Speedlines><RotationalSpeed value=\"70\"><MassFlowRate>2 [kg s^-1]</MassFlowRate><MassFlowRate>2.5 [kg s^-1]</MassFlowRate></RotationalSpeed></Speedlines></TurboSetup>");
            host.Invoke("ReadTurboSetupFile", "Container", cell, "Filename", smaller);
            Assert.Equal(1, host.Get(setup, "NSpeeds"));
            Assert.Equal(70, host.Get(setup, "Omega1"));
            Assert.Equal(2, host.Get(setup, "NFlow1"));
            Assert.Equal(2.5, Flow(setup, 1, 2), 6);
            // The earlier case's second speed line (90%) must be cleared, not left with its two
            // flows.
            Assert.Equal(0, host.Get(setup, "NFlow2"));
        }

        [Fact]
        public void OnlyTheCasingOfAnUnshroudedImpellerStandsStillInTheSetupCcl()
        {
            DataReference setup;
            var cell = Setup(out setup, new[] { 100, 1.0 });
            // Each call builds a new turboflow system from the cell, so it reflects the current
            // TipConfig. It cuts the CCL from the passage shroud boundary up to the Shroud2
            // boundary; the trailing "\r\n" keeps the first match from landing on Shroud2.
            Func<string> passageShroud = () =>
            {
                string ccl = (string)Props(Cell(host.Invoke("CreateTurboflowFromTurboSetup", "Container", cell), "Setup"))["InitCCL"];
                int start = ccl.IndexOf("BOUNDARY: Row1 Shroud\r\n");
                return ccl.Substring(start, ccl.IndexOf("BOUNDARY: Row1 Shroud2") - start);
            };
            host.Set(setup, "TipConfig", Melmedex.TurboSystem.VistaCommonTools.VistaCommonTypes.ImpellerType.Unshrouded);
            // With no shroud, the passage shroud is the stationary casing and is set as a counter
            // rotating wall.
            Assert.Contains("Counter Rotating Wall", passageShroud());
            host.Set(setup, "TipConfig", Melmedex.TurboSystem.VistaCommonTools.VistaCommonTypes.ImpellerType.Shrouded);
            Assert.DoesNotContain("Counter Rotating Wall", passageShroud());
        }

        [Fact]
        public void OperatingPointsBecomeDesignPointsAndComeBack()
        {
            DataReference setup;
            var cell = Setup(out setup, new[] { 100, 0.9, 1.1 }, new[] { 80, 0.7 });
            host.Invoke("WriteOperatingPointsToParameterManager", "Container", cell);
            var points = Points(setup);
            // The two speed lines give 2 + 1 = 3 operating points, each with a design point.
            Assert.Equal(3, points.SelectMany(r => r).Count(p => p != null));
            Assert.Equal(4, ((List<DataReference>)host.Invoke("GetAllDesignPoints")).Count);   // with the base duty point

            var mass = (DataReference)host.Get(setup, "MassParam");
            // points[1][0] is speed 2, flow 1 (0.7 kg/s); setting its mass parameter to 0.75 in
            // the design point must be read back into the setup.
            host.Invoke("SetParameterInDP", "DesignPoint", points[1][0], "Parameter", mass, "Expression", "0.75 [kg s^-1]");
            host.Invoke("ReadOperatingPointsFromParameterManager", "Container", cell);
            Assert.Equal(0.75, Flow(setup, 2, 1), 6);

            // a flow set to zero loses its design point when the points are written again
            var dropped = points[0][1];
            host.Set(setup, "Speed1MassFlow2", "0 [kg s^-1]");
            host.Invoke("WriteOperatingPointsToParameterManager", "Container", cell);
            Assert.Null(Points(setup)[0][1]);
            Assert.DoesNotContain(dropped, (List<DataReference>)host.Invoke("GetAllDesignPoints"));
        }

        [Fact]
        public void DesignPointCommandsKeepTheirValues()
        {
            DataReference setup;
            var cell = Setup(out setup, new[] { 100, 1.0 });
            var iterations = (DataReference)host.Invoke("CreateInputParameterForPerformanceMap", "Container", cell, "Property", "MaxIterParam", "Default", "200", "DisplayText", "Max Iterations");
            // A second create call for the same property gives back the existing parameter.
            Assert.Equal(iterations, host.Invoke("CreateInputParameterForPerformanceMap", "Container", cell, "Property", "MaxIterParam", "Default", "300", "DisplayText", "Max Iterations"));
            var dp = (DataReference)host.Invoke("CreateDP");
            var more = (List<DataReference>)host.Invoke("CreateDesignPoints", "NumberOfPoints", 2);
            host.Invoke("SetParameterInDP", "DesignPoint", dp, "Parameter", iterations, "Expression", "500");
            Assert.Equal(500.0, host.Invoke("GetParameterValueForDesignPoint", "DesignPoint", dp, "Parameter", iterations));
            // A design point created after both calls still gets 200, so the second call's default
            // of 300 did not replace the first.
            Assert.Equal(200.0, host.Invoke("GetParameterValueForDesignPoint", "DesignPoint", more[0], "Parameter", iterations));
            // Deleting one design point must leave the others, such as more[1], in place.
            host.Invoke("DeleteDP", "DesignPoint", dp);
            var left = (List<DataReference>)host.Invoke("GetAllDesignPoints");
            Assert.DoesNotContain(dp, left);
            Assert.Contains(more[1], left);
        }

        [Fact]
        public void PerformanceMapResultsAreReadAtEachOperatingPoint()
        {
            DataReference setup;
            var cell = Setup(out setup, new[] { 100, 0.9, 1.1 });
            host.Invoke("WriteOperatingPointsToParameterManager", "Container", cell);
            var map = (DataReference)host.Invoke("CreatePerformanceMapFromTurboSetup", "Container", cell);
            // The out _ discard drops the second setup's properties; only its cell is used.
            var other = Setup(out _, new[] { 90, 0.5 });
            // A flow system made from the other setup must not be listed as one of the first
            // setup's systems.
            host.Invoke("CreateTurboflowFromTurboSetup", "Container", other);   // a flow system of another setup

            Assert.Equal(new[] { map }, (List<DataReference>)host.Invoke("GetTurboFluidFlowSystemsForTurboSetup", "Container", cell));
            var parameters = (DataReferenceSet)host.Invoke("GetResultsParameters", "ResultsContainer", Cell(map, "Results"));
            Assert.Equal(5, parameters.Count);
            Assert.Equal(new[] { map }, (List<DataReference>)host.Invoke("ReadPerformanceMapResults", "Container", cell));

            // The results are keyed by flow system, then indexed by speed line and flow, like the
            // operating points.
            var results = ((Dictionary<DataReference, List<List<Dictionary<DataReference, Quantity>>>>)host.Get(setup, "Results"))[map];
            Func<Dictionary<DataReference, Quantity>, string, Quantity> result = (r, name) => r.Single(p => (string)host.Get(p.Key, "DisplayText") == name).Value;
            Assert.Equal(1.1, result(results[0][1], "Mass Flow").GetConvertedValue("kg s^-1"), 6);
            // The case has only one speed line, so results[1][0] has no operating point and its
            // mass flow stays at a raw 0.
            Assert.Equal(0.0, result(results[1][0], "Mass Flow").Value);   // no operating point there
            var baseDuty = ((Dictionary<DataReference, Dictionary<DataReference, Quantity>>)host.Get(setup, "BaseDutyResults"))[map];
            // The base duty results are kept apart from the speed lines and give the base duty's
            // 1.2 kg/s.
            Assert.Equal(1.2, result(baseDuty, "Mass Flow").GetConvertedValue("kg s^-1"), 6);
            host.Invoke("DisplayTurboSetupResults", "Container", cell);
        }

        [Fact]
        public void EachPerformanceMapReadsItsOwnSystemsMassFlow()
        {
            DataReference first, second;
            var one = Setup(out first, new[] { 100, 0.9 });
            host.Invoke("WriteOperatingPointsToParameterManager", "Container", one);
            host.Invoke("CreatePerformanceMapFromTurboSetup", "Container", one);
            var two = Setup(out second, new[] { 100, 0.5 });
            host.Invoke("WriteOperatingPointsToParameterManager", "Container", two);
            var map = (DataReference)host.Invoke("CreatePerformanceMapFromTurboSetup", "Container", two);
            host.Invoke("ReadPerformanceMapResults", "Container", two);
            var results = ((Dictionary<DataReference, List<List<Dictionary<DataReference, Quantity>>>>)host.Get(second, "Results"))[map];
            // Reading 0.5 rather than the first setup's 0.9 shows the map read its own system's
            // mass flow.
            Assert.Equal(0.5, results[0][0].Single(p => (string)host.Get(p.Key, "DisplayText") == "Mass Flow").Value.GetConvertedValue("kg s^-1"), 6);
        }

        [Fact]
        public void UpdatesRunTheCellsAndMarkThemUpdated()
        {
            var ccd = host.CreateCell("VistaCCD", "Blade Design", "CCD");
            var design = (DataReference)host.Invoke("GetVistaCCDProperties", "Container", ccd);
            host.Invoke("UpdateVistaToolsBladeDesign", "Container", ccd);
            // Records the tip diameter before the speed is raised.
            double d5 = ((Quantity)host.Get(design, "D5")).GetConvertedValue("m");
            host.Set(design, "Omega", "120000 [rev min^-1]");
            host.Invoke("UpdateVistaToolsBladeDesign", "Container", ccd);
            host.Invoke("RefreshVistaToolsBladeDesign", "Container", ccd);
            // For the same duty, a faster wheel needs a smaller tip diameter, so D5 must shrink
            // after the update and refresh.
            Assert.True(((Quantity)host.Get(design, "D5")).GetConvertedValue("m") < d5);   // faster wheel, smaller tip for the same work

            DataReference setup;
            var cell = Setup(out setup, new[] { 100, 1.0 });
            host.Invoke("UpdateTurboSetup", "Container", cell);
            // An update must leave the setup's state as Updated; the refresh that follows only
            // needs to run without throwing.
            Assert.Equal(Melmedex.ProjectSchematic.State.Updated, host.Get(setup, "State"));
            host.Invoke("RefreshTurboSetup", "Container", cell);
        }
    }
}
