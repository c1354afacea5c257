// Tests of the TurboSystem add-in's load, its Vista cells' creation, property queries, applicability, editors,
// duplication and the migration of an older project.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Melmedex.CFX.Foundation;
using Melmedex.CFX.Foundation.Data;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.Units;
using Melmedex.TurboSystem;
using Melmedex.TurboSystem.TSBase;
using Melmedex.TurboSystem.TSBase.Data;
using Xunit;

namespace TurboSystem.Tests
{
    public class TurboSystemAddinTests
    {
        /// <summary>
        /// The seven templates that exist only on a Windows platform. The load test checks each is
        /// registered, and the platform test checks none is registered for Linux64.
        /// </summary>
        static readonly string[] WindowsSystems = { "VistaRTD", "VistaCCD", "VistaCCD (with CCM)", "VistaCPD", "VistaAFD", "TurboSetup", "PerformanceMap" };

        [Fact]
        public void LoadRegistersCommandsTemplatesFileTypesProxiesAndMigrationHandlers()
        {
            var host = new TurboSystemHost();
            var commands = host.App.CommandManager.CommandNames.ToList();
            Assert.Contains("CreateCPDBladeDesign", commands);
            Assert.Contains("Turbo.DuplicateTSBaseContainer", commands);
            // The template name is passed as the message, so a failure shows which template is
            // missing.
            Assert.All(WindowsSystems, name => Assert.True(host.App.TemplateRepository.SystemTemplates.Contains(name), name));
            Assert.Equal(new[] { "bgd" }, host.App.FileTypeRepository.Templates["BladeGen"].Extensions);
            Assert.Equal(new[] { "inf" }, host.App.FileTypeRepository.Templates["TurboSystemInfo"].Extensions);
            // Handler names join the add-in type, a colon, the handler name and a version; two are
            // checked by that full name.
            Assert.Contains("Melmedex.TurboSystem.TSBase.TSBaseAddin:VistaRTDHandler.15.0.0.0", host.App.MigrationManager.HandlerNames);
            Assert.Contains("Melmedex.TurboSystem.TSBase.TSBaseAddin:TurboMeshPropertiesHandler.12.1.0.0", host.App.MigrationManager.HandlerNames);
            // Each application key, asked for in nogui mode, must resolve to its proxy type,
            // compared by type name.
            Assert.Equal("TGProxy", FoundationAddin.AppManager.GetProxy("ANSYStg", "nogui", null, host.App.RootContext).GetType().Name);
            Assert.Equal("BGProxy", FoundationAddin.AppManager.GetProxy("ANSYSbg", "nogui", null, host.App.RootContext).GetType().Name);
        }

        [Fact]
        public void ThePreferenceSystemIsExportedWithItsCategoriesAndDefaults()
        {
            var host = new TurboSystemHost();
            // The command writes the preference system to TurboSystemPreferences.xml in the temp
            // directory, which is read back with LINQ to XML.
            host.Invoke("CreateTSPreferences");
            var system = XDocument.Load(Path.Combine(Path.GetTempPath(), "TurboSystemPreferences.xml")).Root;
            // Assert.Equal compares the sequences element by element, so the categories must
            // appear in this order.
            Assert.Equal(new[] { "TurboSystem", "TurboGrid", "BladeGen" }, system.Elements("Category").Select(c => (string)c.Attribute("name")));
            // Every Preference element under any category is keyed by its name attribute.
            // ToDictionary throws on a duplicate, so names must be unique across categories.
            var preferences = system.Descendants("Preference").ToDictionary(p => (string)p.Attribute("name"), p => (string)p.Attribute("default"));
            Assert.Equal("True", preferences["TurboGridOpeningBlocks"]);
            Assert.Equal("BGD", preferences["BladeGenDataTransferTypeOption"]);
        }

        [Fact]
        public void WindowsOnlySystemsNeedAWindowsPlatformAndItsSolverLibraries()
        {
            var linux = new TurboSystemHost("Linux64");
            Assert.All(WindowsSystems, name => Assert.False(linux.App.TemplateRepository.SystemTemplates.Contains(name), name));

            string library = Path.Combine(Path.GetDirectoryName(typeof(TSBaseAddin).Assembly.Location), "CCM.dll");
            // Moving CCM.dll aside makes it missing for the next host. The finally block moves it
            // back whatever the assertion does, so later tests find the library.
            File.Move(library, library + ".away");
            // Building a host without the library must fail with UserReadableFailureException.
            try { Assert.Throws<UserReadableFailureException>(() => new TurboSystemHost()); }
            finally { File.Move(library + ".away", library); }
        }

        [Fact]
        public void CreateCommandsMakeEachVistaCellWithItsEntityAndProviders()
        {
            var host = new TurboSystemHost();
            // Each tuple gives the template, the component name and the entity type expected first
            // among the cell's objects. VistaAFD appears three times, once per cell.
            foreach (var cell in new[] { Tuple.Create("VistaRTD", "Blade Design", "VistaRTDBladeDesign"), Tuple.Create("VistaCCD", "Blade Design", "VistaCCDBladeDesign"),
                Tuple.Create("VistaCCD (with CCM)", "Blade Design CCM", "VistaCCMBladeDesign"), Tuple.Create("VistaCPD", "Blade Design", "VistaCPDBladeDesign"),
                Tuple.Create("VistaAFD", "Meanline", "VistaAFDMeanline"), Tuple.Create("VistaAFD", "Design", "VistaAFDDesign"), Tuple.Create("VistaAFD", "Analysis", "VistaAFDAnalysis") })
            {
                // The third argument is the template followed by the component with spaces
                // removed, e.g. VistaAFD and Design give VistaAFDDesign.
                var container = host.CreateCell(cell.Item1, cell.Item2, cell.Item1 + cell.Item2.Replace(" ", ""));
                // The expected container type is the entity type with BladeDesign removed. So
                // VistaCPDBladeDesign expects TS VistaCPD, while VistaAFDMeanline keeps its full
                // name.
                Assert.Equal("Melmedex.TurboSystem.TSBase.TSBaseAddin:TS " + cell.Item3.Replace("BladeDesign", ""), host.App.Project.GetContainerType(container));
                var types = Objects(host, container).Select(o => o.TypeString).ToList();
                Assert.Equal(cell.Item3, types[0]);
                // Every cell, whatever its template, must hold both an AFD design provider and a
                // CCD blade design provider.
                Assert.Contains("VistaAFDDesignProvider", types);
                Assert.Contains("VistaCCDBladeDesignProvider", types);
            }
        }

        [Fact]
        public void PropertyQueriesFindEachCellsEntityWithItsSpecDefaults()
        {
            var host = new TurboSystemHost();
            // Each property query takes a cell's container and returns its entity, whose Type is
            // checked against the entity class name.
            var cpd = (DataReference)host.Invoke("GetVistaCPDProperties", "Container", host.CreateCell("VistaCPD", "Blade Design"));
            Assert.Equal("VistaCPDBladeDesign", cpd.Type);
            // The default speed is read in rev min^-1 and must be 1450 to six decimals.
            Assert.Equal(1450.0, ((Quantity)host.Get(cpd, "Speed")).GetConvertedValue("rev min^-1"), 6);
            var rtd = (DataReference)host.Invoke("GetVistaRTDProperties", "Container", host.CreateCell("VistaRTD", "Blade Design"));
            Assert.Equal("VistaRTDBladeDesign", rtd.Type);
            var design = host.CreateCell("VistaAFD", "Design", "AFD");
            Assert.Equal("VistaAFDDesign", ((DataReference)host.Invoke("GetVistaAFDDesignProperties", "Container", design)).Type);
            var ccm = (DataReference)host.Invoke("GetVistaCCMProperties", "Container", host.CreateCell("VistaCCD (with CCM)", "Blade Design CCM"));
            Assert.Equal("VistaCCMBladeDesign", ccm.Type);
            Assert.Equal("TurboSetupProperties", ((DataReference)host.Invoke("GetTurboSetupProperties", "Container", host.CreateCell("TurboSetup", "Turbo Setup"))).Type);
            Assert.Equal("PerformanceMapProperties", ((DataReference)host.Invoke("GetPerformanceMapProperties", "Container", host.CreateCell("PerformanceMap", "Performance Map"))).Type);
            Assert.Equal("TurboMeshProperties", ((DataReference)host.Invoke("GetTurboMeshProperties", "Container", host.CreateCell("TurboGrid", "Turbo Mesh"))).Type);
            var blade = host.CreateCell("BladeGen", "Blade Design");
            // This query gives its entity through the Output argument rather than as the Invoke
            // result; Get reads it after the call.
            var geometry = new Output<DataReference>();
            host.Invoke("GetGeometryProperties", "Container", blade, "PropertiesEntity", geometry);
            Assert.Equal("TurboGeometryProperties", geometry.Get().Type);
            // The blade design entity query must give the same reference as the geometry
            // properties.
            Assert.Equal(geometry.Get(), host.Invoke("GetBladeDesignEntity", "Container", blade));
        }

        [Fact]
        public void ApplicabilityHandlersShowAndHideMembersByOption()
        {
            var host = new TurboSystemHost();
            // Before any change, the analysis entity must show members of both the inlet and
            // outlet guide vanes, and must not show InnerIter.
            var analysis = (DataReference)host.Invoke("GetVistaAFDAnalysisProperties", "Container", host.CreateCell("VistaAFD", "Analysis"));
            var withVanes = (List<string>)host.Invoke("GetApplicableMembers", "Entity", analysis);
            Assert.Contains("DevIGVMean", withVanes);
            Assert.Contains("AlphaOGVHub", withVanes);
            Assert.DoesNotContain("InnerIter", withVanes);
            // Turning IGV off must take out exactly DevIGVHub and DevIGVMean. The outlet vane
            // members stay.
            host.Set(analysis, "IGV", false);
            var withoutInletVanes = (List<string>)host.Invoke("GetApplicableMembers", "Entity", analysis);
            Assert.Equal(new[] { "DevIGVHub", "DevIGVMean" }, withVanes.Except(withoutInletVanes).OrderBy(n => n));

            var design = (DataReference)host.Invoke("GetVistaAFDDesignProperties", "Container", host.CreateCell("VistaAFD", "Design", "AFD2"));
            // Unlike the analysis entity above, the design entity shows InnerIter.
            Assert.Contains("InnerIter", (List<string>)host.Invoke("GetApplicableMembers", "Entity", design));
        }

        [Fact]
        public void PumpEfficiencyOptionShowsTheGivenEfficienciesAndUpdateUsesThem()
        {
            var host = new TurboSystemHost();
            var cpd = (DataReference)host.Invoke("GetVistaCPDProperties", "Container", host.CreateCell("VistaCPD", "Blade Design"));
            // The user volumetric option must turn the efficiency correlation off and show the
            // user efficiencies.
            host.Set(cpd, "EfficiencyOption", Melmedex.TurboSystem.VistaCommonTools.VistaCPDOptionTypes.EffType.USERVOLUMETRIC);
            Assert.False((bool)host.Get(cpd, "EffCorrel"));
            var shown = (List<string>)host.Invoke("GetApplicableMembers", "Entity", cpd);
            // Only members ending in EffUser are compared, so these three must be shown and
            // VolEffUser must not be.
            Assert.Equal(new[] { "HydEffUser", "MechEffUser", "PumpEffUser" }, shown.Where(n => n.EndsWith("EffUser")).OrderBy(n => n));
            host.Set(cpd, "PumpEffUser", 0.7f);                                          // the volumetric efficiency follows from the others
            // Updating the cell must copy PumpEffUser into PumpEff and derive VolEffUser.
            host.Invoke("UpdateVistaToolsBladeDesign", "Container", cpd.Container);
            Assert.Equal(0.7f, (float)host.Get(cpd, "PumpEff"));
            // VolEffUser must be PumpEffUser over HydEffUser times MechEffUser, rounded to three
            // places; e.g. 0.7 / (0.9 * 0.95) = 0.7 / 0.855 gives 0.819.
            Assert.Equal(Math.Round(0.7 / ((float)host.Get(cpd, "HydEffUser") * (float)host.Get(cpd, "MechEffUser")), 3), (float)host.Get(cpd, "VolEffUser"), 3);
        }

        [Fact]
        public void TheFanDesignCellPassesTheMeanlineInputsAndItsSolverControlsToTheAnalysis()
        {
            var host = new TurboSystemHost();
            var system = host.Invoke("CreateSystemFromTemplate", "TemplateName", "VistaAFD", "Name", "Fan");
            // The three cells come from one system made from the VistaAFD template, in meanline,
            // design, analysis order.
            var cells = new[] { "Meanline", "Design", "Analysis" }.Select(c => (DataContainerReference)host.Invoke("GetContainerForSystemComponent", "System", system, "ComponentName", c)).ToArray();
            var meanline = (DataReference)host.Invoke("GetVistaAFDMeanlineProperties", "Container", cells[0]);
            var design = (DataReference)host.Invoke("GetVistaAFDDesignProperties", "Container", cells[1]);
            var analysis = (DataReference)host.Invoke("GetVistaAFDAnalysisProperties", "Container", cells[2]);
            host.Set(meanline, "MassFlow", "7.5 [kg s^-1]");
            host.Set(design, "InnerIter", 4);
            // Cells are updated meanline first. The asserts then expect the meanline's 7.5 kg s^-1
            // in both later cells and the design's InnerIter of 4 in the analysis.
            foreach (var cell in cells) host.Invoke("UpdateVistaToolsBladeDesign", "Container", cell);
            Assert.Equal(7.5, ((Quantity)host.Get(design, "MassFlow")).GetConvertedValue("kg s^-1"), 4);
            Assert.Equal(7.5, ((Quantity)host.Get(analysis, "MassFlow")).GetConvertedValue("kg s^-1"), 4);
            Assert.Equal(4, (int)host.Get(analysis, "InnerIter"));
            // Analysis power must equal design power to six places and be positive, so two zeros
            // would not pass.
            Assert.Equal(((Quantity)host.Get(design, "Power")).Value, ((Quantity)host.Get(analysis, "Power")).Value, 6);
            Assert.True(((Quantity)host.Get(design, "Power")).Value > 0);
        }

        [Fact]
        public void TheCompressorBladeDesignCellTakesTheMeanlineResultsOfItsCcdCell()
        {
            var host = new TurboSystemHost();
            var system = host.Invoke("CreateSystemFromTemplate", "TemplateName", "VistaCCD (with CCM)", "Name", "Compressor");
            var ccd = (DataContainerReference)host.Invoke("GetContainerForSystemComponent", "System", system, "ComponentName", "Blade Design");
            var ccm = (DataContainerReference)host.Invoke("GetContainerForSystemComponent", "System", system, "ComponentName", "Blade Design CCM");
            // The CCD cell is updated before the CCM cell. The CCM cell must then hold the same D5
            // and NMain and end up UpToDate.
            host.Invoke("UpdateVistaToolsBladeDesign", "Container", ccd);
            host.Invoke("UpdateVistaToolsBladeDesign", "Container", ccm);
            var design = (DataReference)host.Invoke("GetVistaCCDProperties", "Container", ccd);
            var blade = (DataReference)host.Invoke("GetVistaCCMProperties", "Container", ccm);
            // D5 is compared in metres to four places.
            Assert.Equal(((Quantity)host.Get(design, "D5")).GetConvertedValue("m"), ((Quantity)host.Get(blade, "D5")).GetConvertedValue("m"), 4);
            Assert.Equal(host.Get(design, "NMain"), host.Get(blade, "NMain"));
            Assert.Equal("UpToDate", host.Get(blade, "State").ToString());
        }

        [Fact]
        public void EditCommandsOpenTheCellsEditor()
        {
            var host = new TurboSystemHost();
            var container = host.CreateCell("VistaAFD", "Design");
            host.Invoke("EditVistaToolsBladeDesign", "Container", container);
            // The entity is bound after the edit command, and LastShown must be the AFD design
            // form holding that same bound object.
            var design = host.App.Project.Bind<VistaAFDDesign>((DataReference)host.Invoke("GetVistaAFDDesignProperties", "Container", container));
            Assert.IsType<Melmedex.TurboSystem.AFDGUI.DesignGUIForm>(VistaEditorForm.LastShown);
            Assert.Same(design, VistaEditorForm.LastShown.Design);
            // Once the command returns, the popup flag must be off and the title must end with the
            // component name.
            Assert.False(design.PopupOpen);
            Assert.EndsWith(": Design", design.VistaAFDTitle);
        }

        [Fact]
        public void DuplicateCopiesTheCellsDataAndDropsItsUpstreamConnections()
        {
            var host = new TurboSystemHost();
            var container = host.CreateCell("VistaAFD", "Design");
            var design = (DataReference)host.Invoke("GetVistaAFDDesignProperties", "Container", container);
            host.Set(design, "HtrIn", 0.55f);
            // A made-up upstream connection is put in the source, so the copy can be checked for
            // dropping it.
            host.App.Project.Bind<VistaAFDDesign>(design).MeanlineDataConnections[design] = Guid.NewGuid();
            var created = new Output<DataContainerReference>();
            // An empty upstream map and null system properties are passed; the new container comes
            // back through the Output argument.
            host.Invoke("DuplicateTSBaseContainer", "Name", "Copy", "Container", container, "UpstreamContainerMap", new Dictionary<DataContainerReference, DataContainerReference>(),
                "AllSystemProperties", null, "CreatedContainer", created);
            var copy = (DataReference)host.Invoke("GetVistaAFDDesignProperties", "Container", created.Get());
            Assert.NotEqual(design.Container, copy.Container);
            Assert.Equal(0.55f, (float)host.Get(copy, "HtrIn"));
            Assert.Empty((Dictionary<DataReference, Guid>)host.Get(copy, "MeanlineDataConnections"));
            // Every transfer data object in the new container must take its data from the copy's
            // entity, not from the source's.
            Assert.All(Objects(host, created.Get()).OfType<TransferDataObject>(), provider => Assert.Equal(copy, provider.DataSourceRef));
        }

        [Fact]
        public void DuplicatingATurboSetupCopiesItsWritableData()
        {
            var host = new TurboSystemHost();
            var container = host.CreateCell("TurboSetup", "Turbo Setup");
            // Omega is set as text with a unit; the copy must read 12000 rev min^-1 to three
            // places.
            host.Set((DataReference)host.Invoke("GetTurboSetupProperties", "Container", container), "Omega", "12000 [rev min^-1]");
            var created = new Output<DataContainerReference>();
            host.Invoke("DuplicateTSBaseContainer", "Name", "Copy", "Container", container, "UpstreamContainerMap", new Dictionary<DataContainerReference, DataContainerReference>(),
                "AllSystemProperties", null, "CreatedContainer", created);
            var copy = (DataReference)host.Invoke("GetTurboSetupProperties", "Container", created.Get());
            Assert.Equal(12000, ((Quantity)host.Get(copy, "Omega")).GetConvertedValue("rev min^-1"), 3);
        }

        [Fact]
        public void TheAddinLoadsWithoutTheLegacyImportAddin()
        {
            // The legacy import manager is kept, set to null for the test and restored in finally,
            // so other tests see it unchanged.
            var manager = Melmedex.WBDBMigrate.Addin.Manager;
            Melmedex.WBDBMigrate.Addin.Manager = null;
            try
            {
                var host = new TurboSystemHost();
                Assert.NotNull(host.Invoke("GetVistaCPDProperties", "Container", host.CreateCell("VistaCPD", "Blade Design")));
            }
            finally { Melmedex.WBDBMigrate.Addin.Manager = manager; }
        }

        [Fact]
        public void TheTurboSystemJournalRunsFromTheStart()
        {
            var host = new TurboSystemHost();
            // The journal is read from examples/Journals, four folders above the test binaries.
            // The test passes if Run throws nothing.
            host.Run(File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "..", "..", "..", "..", "examples", "Journals", "turbo_system.py")));
        }

        static IEnumerable<DataObject> Objects(TurboSystemHost host, DataContainerReference container)
        {
            // Returns every data object of the first DataObjectContainer in the cell; First throws
            // if the cell holds none.
            return host.App.Project.GetContainerObjects(container).OfType<DataObjectContainer>().First().GetAllDataObjects();
        }

        [Fact]
        public void OpeningAnOlderProjectRunsTheAddinsMigrationHandlers()
        {
            var host = new TurboSystemHost();
            var rtd = (DataReference)host.Invoke("GetVistaRTDProperties", "Container", host.CreateCell("VistaRTD", "Blade Design"));
            // These values are saved, and the file is then rewritten to look like an older project
            // before it is reopened.
            host.Set(rtd, "InletOption", "Swirl");
            host.Set(rtd, "ImpellerLengthUser", 0.25f);
            var setup = (DataReference)host.Invoke("GetTurboSetupProperties", "Container", host.CreateCell("TurboSetup", "Turbo Setup"));
            host.Set(setup, "R160_NSpeeds", 1);
            host.Set(setup, "R160_NFlow1", 3);
            host.Set(setup, "Speed1MassFlow3", "2 [kg s^-1]");
            host.Set(setup, "Speed1MassFlow4", "3 [kg s^-1]");

            // A project saved by release 14.5: the properties under their old names (the inlet angle still stored), no migration applied yet.
            string path = Path.Combine(host.Directory, Path.GetFileName(host.Directory) + ".wbpj");
            host.App.Save(path);
            var document = XDocument.Load(path);
            // The applied-migrations record is removed and project-version 145 is added, so Open
            // must treat the file as older and run the migration handlers.
            document.Root.Elements("value").Where(v => (string)v.Attribute("key") == "applied-migrations").Remove();
            document.Root.Add(new XElement("value", new XAttribute("key", "project-version"), "145"));
            foreach (var data in document.Descendants("value").Where(v => (string)v.Attribute("key") == "member-data"))
            {
                var members = ScriptSyntaxHelper.ConvertStringToDictionary(data.Value);
                // Entities with InletOption get an InletAngle of 16 degrees, which must come back
                // as Alpha2User.
                if (members.Contains("InletOption")) members["InletAngle"] = "16 [degree]";  // persisted before 15.0
                // Each pair moves a current member back to its older name, e.g. ImpellerLengthUser
                // holding 0.25 becomes ImpellerLength holding 0.25.
                foreach (var rename in new[] { Tuple.Create("ImpellerLengthUser", "ImpellerLength"), Tuple.Create("R160_NSpeeds", "NSpeeds"), Tuple.Create("R160_NFlow1", "NFlow1") })
                {
                    if (!members.Contains(rename.Item1)) continue;
                    var value = members[rename.Item1];
                    members.Remove(rename.Item1);
                    // Removing both names before the assignment leaves a single entry under the
                    // older name, holding the current value.
                    members.Remove(rename.Item2);
                    members[rename.Item2] = value;
                }
                data.Value = ScriptSyntaxHelper.ConvertDictionaryToString(members);
            }
            document.Save(path);

            // The same host opens the file, and the references rtd and setup, taken before saving,
            // are read again.
            host.App.Open(path);
            Assert.Equal(0.25f, (float)host.Get(rtd, "ImpellerLengthUser"));
            Assert.Equal(16.0, ((Quantity)host.Get(rtd, "Alpha2User")).GetConvertedValue("degree"), 6);
            // NSpeeds and NFlow1 must come back under their R160 names.
            Assert.Equal(1, (int)host.Get(setup, "R160_NSpeeds"));
            // With 1 speed and 3 flows, the third point must keep 2 kg s^-1, while the fourth
            // point and the second speed read 0.
            Assert.Equal(2.0, ((Quantity)host.Get(setup, "Speed1MassFlow3")).Value, 6);
            Assert.Equal(0.0, ((Quantity)host.Get(setup, "Speed1MassFlow4")).Value, 6);
            Assert.Equal(0.0, ((Quantity)host.Get(setup, "Speed2MassFlow1")).Value, 6);
        }

        [Fact]
        public void AnOlderProjectThatRecordsNoReleaseOpens()
        {
            var host = new TurboSystemHost();
            var rtd = (DataReference)host.Invoke("GetVistaRTDProperties", "Container", host.CreateCell("VistaRTD", "Blade Design"));
            host.Set(rtd, "ImpellerLengthUser", 0.25f);
            string path = Path.Combine(host.Directory, "old.wbpj");
            host.App.Save(path);
            var document = XDocument.Load(path);
            var applied = document.Root.Elements("value").Single(v => (string)v.Attribute("key") == "applied-migrations");
            // Only the RTD handler's entry is cut from applied-migrations and no project-version
            // is added. The file must still open, with ImpellerLengthUser kept at 0.25.
            applied.Value = applied.Value.Replace("Melmedex.TurboSystem.TSBase.TSBaseAddin:VistaRTDHandler.16.0.0.0", "");
            document.Save(path);
            host.App.Open(path);
            Assert.Equal(0.25f, (float)host.Get(rtd, "ImpellerLengthUser"));
        }
    }
}
