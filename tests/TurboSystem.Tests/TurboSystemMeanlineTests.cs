// Updating a Vista cell converts its inputs, runs its meanline core and stores the results as its properties.
using System;
using System.Collections.Generic;
using System.Linq;
using Melmedex.Core.DataModel;
using Melmedex.Core.Units;
using Xunit;

namespace TurboSystem.Tests
{
    /// <summary>
    /// Each test builds a fresh host, updates one Vista cell and checks relations among its
    /// outputs, such as tip speed against diameter and speed, rather than fixed numbers, so a core
    /// that sizes differently but consistently still passes.
    /// </summary>
    public class TurboSystemMeanlineTests
    {
        /// <summary>
        /// The cast requires the property to hold a Quantity, and converting to a named unit keeps
        /// the checks independent of the unit the cell stores.
        /// </summary>
        private static double Value(TurboSystemHost host, DataReference entity, string property, string unit)
        {
            return ((Quantity)host.Get(entity, property)).GetConvertedValue(unit);
        }

        /// <summary>
        /// The property query runs after the update, so the returned reference is read with the
        /// values the update wrote.
        /// </summary>
        private static DataReference Update(TurboSystemHost host, string template, string component, string query)
        {
            var cell = host.CreateCell(template, component);
            host.Invoke("UpdateVistaToolsBladeDesign", "Container", cell);
            return (DataReference)host.Invoke(query, "Container", cell);
        }

        [Fact]
        public void CpdUpdateSizesThePumpImpellerAndVoluteForItsDutyAndSpeed()
        {
            var host = new TurboSystemHost();
            var cpd = Update(host, "VistaCPD", "Blade Design", "GetVistaCPDProperties");
            double d2 = Value(host, cpd, "D2", "m"), u2 = Value(host, cpd, "U2", "m s^-1"), n = Value(host, cpd, "Speed", "rev min^-1");
            // Tip speed is π·D2·n/60 with n in rev/min; for example D2 = 0.3 m at 1450 rev/min
            // gives about 22.78 m/s, compared to two decimal places.
            Assert.Equal(Math.PI * d2 * n / 60, u2, 2);                                 // tip speed of the diameter it sized
            // The head coefficient is g·H/U2²; for example H = 30 m with U2 = 22.8 m/s gives 294.3
            // / 519.8 ≈ 0.57.
            double psi = 9.81 * Value(host, cpd, "Head", "m") / (u2 * u2);
            Assert.InRange(psi, 0.3, 0.7);                                               // a radial pump's head coefficient
            // These efficiencies are stored as plain floats, not Quantities, and the next range
            // makes pump efficiency no higher than hydraulic efficiency.
            float hyd = (float)host.Get(cpd, "HydEff"), pump = (float)host.Get(cpd, "PumpEff");
            Assert.InRange(hyd, 0.5, 1.0);
            Assert.InRange(pump, 0.3, hyd);
            Assert.True(Value(host, cpd, "NPSHr", "m") > 0);
            // Zip pairs each section area with the next one, so every area must strictly exceed
            // the one before it, across more than two sections.
            var areas = ((List<Quantity>)host.Get(cpd, "VolA")).Select(q => q.GetConvertedValue("m^2")).ToList();
            Assert.True(areas.Count > 2 && areas.Zip(areas.Skip(1), (a, b) => b > a).All(x => x), "volute sections grow around the casing");

            // With head fixed, U2 stays the same, so doubling the speed would ideally halve D2;
            // the 0.45 to 0.6 range brackets that ratio of 0.5.
            host.Set(cpd, "Speed", new Quantity(2 * n, "rev min^-1"));                    // same head at twice the speed
            host.Invoke("UpdateVistaToolsBladeDesign", "Container", cpd.Container);
            Assert.InRange(Value(host, cpd, "D2", "m") / d2, 0.45, 0.6);
        }

        [Fact]
        public void CpdBladeGenBlockWithTheEllipticVoluteStyleImportsTheEllipticVolute()
        {
            var host = new TurboSystemHost();
            var cell = host.CreateCell("VistaCPD", "Blade Design");
            string file = System.IO.Path.Combine(host.Directory, "pump.bgd");
            // CreateDirectory does nothing when the folder already exists, so the file write below
            // always has a folder to write into.
            System.IO.Directory.CreateDirectory(host.Directory);
            System.IO.File.WriteAllText(file, string.Join("\n", "BladeGen case", "$$$VistaCPD", "13.0", "SI", "30 0.1 1450 0 1000", "eff_corr", "P", "0.9 0.95 0.98",
                "20 1.0", "KS", "# blade angles", "I", "0", "R", "COT", "B", "25 0", "6 1.1 1.2 0.3", "# clearance", "0.5", "epse", "True", ""));
            host.Invoke("ImportBladeGenFileToVistaTools", "Container", cell, "FileName", file);
            var cpd = (DataReference)host.Invoke("GetVistaCPDProperties", "Container", cell);
            // Assert.Equal compares boxed values here, so this holds only if NumVanes is stored as
            // an int 6.
            Assert.Equal(6, host.Get(cpd, "NumVanes"));
            Assert.Equal(Melmedex.TurboSystem.VistaCommonTools.VistaCPDOptionTypes.VoluteType.ELLIPTICCIRCULAR, host.Get(cpd, "VoluteStyleOpt"));
        }

        [Fact]
        public void RtdUpdateGivesTheTurbineRotorFromItsSpeedAndExpansion()
        {
            var host = new TurboSystemHost();
            var rtd = Update(host, "VistaRTD", "Blade Design", "GetVistaRTDProperties");
            // Multiplying rev/min by π/30 gives rad/s; for example 60000 rev/min is about 6283
            // rad/s, and with D2 = 0.1 m that makes U2 about 314 m/s, checked to whole units.
            double omega = Value(host, rtd, "Omega", "rev min^-1") * Math.PI / 30, d2 = Value(host, rtd, "D2", "m");
            Assert.Equal(omega * d2 / 2, Value(host, rtd, "U2", "m s^-1"), 0);
            double power = Value(host, rtd, "Power", "W");
            Assert.True(power > 0);
            Assert.InRange((float)host.Get(rtd, "EtaStageTS"), 0.3f, 0.95f);

            // ExpRatio is read and written back as a float, and the test then needs more than 20%
            // extra power.
            host.Set(rtd, "ExpRatio", 1.5f * (float)host.Get(rtd, "ExpRatio"));          // more expansion, more work
            host.Invoke("UpdateVistaToolsBladeDesign", "Container", rtd.Container);
            Assert.True(Value(host, rtd, "Power", "W") > 1.2 * power);
        }

        [Fact]
        public void CcdUpdateSizesTheCompressorAndTheCcmCellTakesItsDesign()
        {
            var host = new TurboSystemHost();
            // One system from the combined template holds both components, so the CCM cell can be
            // fed by the CCD cell.
            var system = host.Invoke("CreateSystemFromTemplate", "TemplateName", "VistaCCD (with CCM)");
            var ccdCell = (Melmedex.Core.DataModel.ProjectSystem.DataContainerReference)host.Invoke("GetContainerForSystemComponent", "System", system, "ComponentName", "Blade Design");
            var ccmCell = (Melmedex.Core.DataModel.ProjectSystem.DataContainerReference)host.Invoke("GetContainerForSystemComponent", "System", system, "ComponentName", "Blade Design CCM");
            host.Invoke("UpdateVistaToolsBladeDesign", "Container", ccdCell);
            // Single throws unless exactly one VistaCCDBladeDesign entity exists in the cell.
            var ccd = host.App.Project.GetDataReferencesByType(ccdCell, "VistaCCDBladeDesign").Single();
            double d5 = Value(host, ccd, "D5", "m"), u5 = Value(host, ccd, "U5", "m s^-1");
            Assert.Equal(Value(host, ccd, "Omega", "rev min^-1") * Math.PI / 30 * d5 / 2, u5, 0);
            Assert.InRange((float)host.Get(ccd, "EtaPoly"), 0.6f, 0.95f);
            // The exit width must be under a fifth of the exit diameter.
            Assert.True(Value(host, ccd, "B5", "m") < 0.2 * d5);

            // The CCM cell is updated only after the CCD cell; it must then match D5 to four
            // decimals and the pressure ratio exactly.
            host.Invoke("UpdateVistaToolsBladeDesign", "Container", ccmCell);
            var ccm = (DataReference)host.Invoke("GetVistaCCMProperties", "Container", ccmCell);
            Assert.Equal(d5, Value(host, ccm, "D5", "m"), 4);
            Assert.Equal((float)host.Get(ccd, "PressureRatio"), (float)host.Get(ccm, "PressureRatio"));
        }

        [Fact]
        public void AfdMeanlineDesignAndAnalysisUpdateInTurnFromTheFanDuty()
        {
            var host = new TurboSystemHost();
            var system = host.Invoke("CreateSystemFromTemplate", "TemplateName", "VistaAFD");
            Func<string, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference> cell = name => (Melmedex.Core.DataModel.ProjectSystem.DataContainerReference)host.Invoke("GetContainerForSystemComponent", "System", system, "ComponentName", name);
            // The three cells are updated in the order Meanline, Design, Analysis.
            foreach (var name in new[] { "Meanline", "Design", "Analysis" }) host.Invoke("UpdateVistaToolsBladeDesign", "Container", cell(name));
            var meanline = host.App.Project.GetDataReferencesByType(cell("Meanline"), "VistaAFDMeanline").Single();
            double power = Value(host, meanline, "Power", "W"), torque = Value(host, meanline, "Torque", "N m"), omega = Value(host, meanline, "Omega", "rev min^-1") * Math.PI / 30;
            // For example 100 N m at 3000 rev/min (314.16 rad/s) must give about 31416 W for the
            // ratio to round to 1.
            Assert.Equal(1, power / (torque * omega), 2);                                 // shaft power is torque times speed
            Assert.True((float)host.Get(meanline, "EtaTS") < (float)host.Get(meanline, "EtaTT"));
            var analysis = (DataReference)host.Invoke("GetVistaAFDAnalysisProperties", "Container", cell("Analysis"));
            Assert.True(Value(host, analysis, "Power", "W") > 0);
        }
    }
}
