// Tests of the BladeGen cell's geometry handed to a Vista TF system: the Vista TF setup retrieves the
// cell's TFGeometryProvider data, made by the BladeGen user IO tools of the programs stand-in (VistaTFCompatCheck,
// VistaTFUIO) from the cell's case.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.ProjectSchematic.Commands;
using Melmedex.ProjectSchematic.Queries;
using Xunit;

namespace TurboSystem.Tests
{
    public class TurboSystemTFTests
    {
        // a radial turbine rotor: header of format version 32 (six lines, then component 2, configuration 3, rotation 2,
        // units 1 = MM), hub, shroud, edges, a theta curve at the hub and shroud, one thickness curve
        static readonly string[] Case =
        {
            "BladeGen case file version 32", "Source: test", "Main blades: 11", "Device: Turbine Radial", "Blade rows: 1", "Component Configuration Rotation Units", "2 3 2 1",
            "Begin Model", "\tNumMainBlades = 11", "\tGeometryUnits=MM", "End Model", "Begin Meridional",
            "\tBegin HubCurve", "\t\tCurveType=Bezier", "\t\tBegin Data", "\t\t( 0, 10 )", "\t\t( 20, 10 )", "\t\t( 30, 30 )", "\t\tEnd Data", "\tEnd HubCurve",
            "\tBegin ShroudCurve", "\t\tBegin Data", "\t\t( 0, 30 )", "\t\t( 10, 30 )", "\t\t( 15, 40 )", "\t\tEnd Data", "\tEnd ShroudCurve",
            "\tBegin LeadingEdgeCurve", "\t\tBegin Data", "\t\t( 2, 10 )", "\t\t( 2, 30 )", "\t\tEnd Data", "\tEnd LeadingEdgeCurve",
            "\tBegin TrailingEdgeCurve", "\t\tBegin Data", "\t\t( 30, 30 )", "\t\t( 15, 40 )", "\t\tEnd Data", "\tEnd TrailingEdgeCurve", "End Meridional",
            "Begin Blade", "\tBegin AngleCurve", "\t\tBegin Data", "\t\t( 0, 0 )", "\t\t( 100, 40 )", "\t\tEnd Data", "\tEnd AngleCurve",
            "\tBegin AngleCurve", "\t\tBegin Data", "\t\t( 0, 0 )", "\t\t( 100, 60 )", "\t\tEnd Data", "\tEnd AngleCurve",
            "\tBegin ThicknessCurve", "\t\tBegin Data", "\t\t( 0, 1 )", "\t\t( 100, 2 )", "\t\tEnd Data", "\tEnd ThicknessCurve", "End Blade",
        };

        readonly TurboSystemHost host;

        public TurboSystemTFTests()
        {
            host = new TurboSystemHost();
            Melmedex.Host.Program.LoadAddins(host.App, typeof(Melmedex.AnalysisSystems.Addin).Assembly);
        }

        /// <summary>A BladeGen cell of the case (6 streamwise, 3 spanwise) feeding a Vista TF system, whose setup is updated.</summary>
        Dictionary<string, object> VistaTFSetupFrom(IEnumerable<string> bgd)
        {
            string file = Path.Combine(host.Directory, "input", "turbine.bgd");
            Directory.CreateDirectory(Path.GetDirectoryName(file));
            File.WriteAllLines(file, bgd);
            var blade = host.CreateCell("BladeGen", "Blade Design");
            host.Invoke("ImportBladeGenCase", "Container", blade, "FilePath", file);
            var geometry = (DataReference)host.Invoke("GetTurboGeometryProperties", "Container", blade);
            host.Set(geometry, "StreamwiseCount", 6);
            host.Set(geometry, "SpanwiseCount", 3);
            var setup = host.CreateCell("Vista TF", "Setup");
            var context = host.App.RootContext;
            AddSourceToComponentCommand.InvokeAndWait(context, GetComponentsForContainerQuery.InvokeAndWait(context, blade)[0], GetComponentsForContainerQuery.InvokeAndWait(context, setup)[0]);
            host.Invoke("UpdateVistaTFSetup", "Container", setup);
            return (Dictionary<string, object>)host.Invoke("GetAnalysisCellProperties", "Container", setup);
        }

        [Fact]
        public void VistaTFSetupTakesTheBladeGenGeometry()
        {
            var setup = VistaTFSetupFrom(Case);
            Assert.Equal("Turbine", setup["MachineType"]);
            Assert.Equal("1", setup["NumBladeRows"]);
            var geo = ((string)setup["GeoData"]).Split('\n').Select(l => l.Trim()).ToList();
            // hub and shroud at the 6 streamwise points: the hub's Bezier runs from (0, 10) to (30, 30)
            var hub = geo.Skip(geo.IndexOf("Hub") + 1).Take(6).ToList();
            Assert.Equal(new[] { "0 10", "30 30" }, new[] { hub[0], hub[5] });
            Assert.Equal("Shroud", geo[geo.IndexOf("Hub") + 7]);
            // the blade at 3 spans of 6 points; at the shroud it ends on the trailing edge with the shroud layer's angle
            Assert.Equal(3, geo.Count(l => l.StartsWith("Span ")));
            Assert.Equal("15 40 60 2", geo[geo.IndexOf("Span 1") + 6]);
        }

        [Fact]
        public void CaseHeaderAndLayerCheckRules()
        {
            // a version 30 case has one header line less before the types: component 4, configuration 3 is a turbine diffuser
            var v30 = new[] { "BladeGen case file version 30" }.Concat(Case.Skip(2)).Select(l => l == "2 3 2 1" ? "4 3 2 1" : l);
            Assert.Equal("DiffuserTurbine", VistaTFSetupFrom(v30)["MachineType"]);
            // an angle curve left open fails the throughflow check: refused
            var open = Case.Where((l, i) => !(l == "\tEnd AngleCurve" && i == Array.IndexOf(Case, "\tEnd AngleCurve")));
            var e = Assert.ThrowsAny<Exception>(() => VistaTFSetupFrom(open));
            Assert.Contains("Error checking the intermediate angle layers", e.ToString());
        }
    }
}
