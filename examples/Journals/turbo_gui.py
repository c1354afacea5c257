# TurboSystem GUI journal: the context-menu entries of a selected component or file, and the entries invoked on
# them as a user's menu choice would (InvokeGuiOperation; FilePath and Choice answer the dialogs they open; an entry
# named by its class is called directly, as code calls the ones the menu never shows).
# Run with MELMEDEX_PLATFORM=Win64 CFX_PROGRAMS_DIR=$PWD/stubs/Programs/TurboSystem/bin/Debug/cfx
import System, clr
from System.IO import Path, File, Directory
clr.AddReference("Melmedex.TurboSystem.VistaGUI")
clr.AddReference("Melmedex.Framework")
from Melmedex.TurboSystem import VistaEditorForm
from Melmedex.Core.Commands import CurrentContext

project = CurrentContext.AsQueryContext.Project
programs = System.Environment.GetEnvironmentVariable("CFX_PROGRAMS_DIR")
if programs:   # the programs stand-in's cmd answers the geometry check a new Geometry system runs
    System.Environment.SetEnvironmentVariable("PATH", Path.Combine(programs, "bin") + Path.PathSeparator + System.Environment.GetEnvironmentVariable("PATH"))
work = Path.Combine(Path.GetTempPath(), "turbo_gui_journal")
Directory.CreateDirectory(work)

def cell(template, component):
    return GetContainerForSystemComponent(System=CreateSystemFromTemplate(TemplateName=template), ComponentName=component)
def choose(name, component, **answers):
    return InvokeGuiOperation(Name=name, Component=component, **answers)
def cells(kind):
    return list(project.GetContainersByType("Melmedex.TurboSystem.TSBase.TSBaseAddin:" + kind))
def prop(entity, name):
    return GetEntityProperty(Entity=entity, PropertyName=name)

# 1. Edit... opens the editor of the selected cell
cpd = cell("VistaCPD", "Blade Design")
print("entries on a VistaCPD cell:", list(GetGuiOperations(Component=cpd)["Enabled"]))
for template, component in (("VistaCPD", "Blade Design"), ("TurboSetup", "Turbo Setup"), ("PerformanceMap", "Performance Map")):
    print("Edit... on", template, "->", choose("Edit...", cell(template, component)), "shows", VistaEditorForm.LastShown.GetType().Name)
mesh = cell("TurboGrid", "Turbo Mesh")
print("Edit... on TurboGrid ->", choose("Edit...", mesh), "/", choose("Edit with Topology Suspended...", mesh))

# 2. Create New from a compressor design: a Turbo Setup system with the design's operating point
ccd = cell("VistaCCD", "Blade Design")
UpdateVistaToolsBladeDesign(Container=ccd)
print("Create New/Turbo Setup ->", choose("VistaToolsToNewTurboSetup", ccd))
setup = cells("TS Setup")[-1]
print("  new Turbo Setup speed:", prop(GetTurboSetupProperties(Container=setup), "Omega"), "(design:", prop(GetVistaCCDProperties(Container=ccd), "Omega"), ")")
print("Create New/Geometry (BladeEditor) ->", choose("BladeEditor", ccd))
for entry in ("VistaToolsToNewTF", "VistaToolsToNewTFBG", "VistaToolsToNewTurboflow", "VistaToolsToNewTurboflowBG"):
    print("Create New/" + entry, "->", choose(entry, ccd))
rtdNew = cell("VistaRTD", "Blade Design")
UpdateVistaToolsBladeDesign(Container=rtdNew)
for entry in ("RTDtoNewBladeGen", "VistaToolsToNewThroughflow", "VistaToolsToNewThroughflowBG"):
    print("Create New/" + entry, "on VistaRTD ->", choose(entry, rtdNew))
UpdateVistaToolsBladeDesign(Container=cpd)
print("Create New/Volute on VistaCPD ->", choose("Create New/Volute", cpd), "mesh systems made from the pump:", len(project.GetContainersByType("Melmedex.AnalysisSystems.Addin:MeshData")))
print("Create New from the Turbo Setup ->", choose("TurboSetupToNewThroughflow", setup), "/", choose("TurboSetupToNewTurboflow", setup))
print("  BladeGen cells:", len(cells("TS Geometry")), "mesh cells:", len(cells("TS Mesh")), "setups:", len(cells("TS Setup")))

# 3. Import: a BladeGen file's Vista block into a turbine design; a BladeGen file onto the schematic
rtd = cell("VistaRTD", "Blade Design")
rtdFile = Path.Combine(work, "rtd.bgd")
File.WriteAllText(rtdFile, "\n".join(["BladeGen case", "$$$VistaRTD", "15.0", "50000", "1100", "400", "3.5", "0.8", "0.7", "1.2", "# geometry", "0.3", "11",
    "17", "1.5", "1.0", "0", "3", "1005", "287", "#True#", "40", "1", "0.85", "1", "-20", "70", ""]))
print("Import BladeGen File... ->", choose("Import BladeGen File...", rtd, FilePath=rtdFile))
design = GetVistaRTDProperties(Container=rtd)
print("  RTD inputs now:", prop(design, "Omega"), "vanes", prop(design, "ImpellerNumber"))

bgd = Path.Combine(work, "rotor.bgd")
File.WriteAllText(bgd, "\n".join(["BladeGen case", "Begin Model", "\tNumMainBlades = 7", "\tGeometryUnits=MM", "End Model",
    "Begin Meridional", "\tBegin HubCurve", "\t\t( 0, 10 )", "\t\t( 20, 12 )", "\tEnd HubCurve",
    "\tBegin ShroudCurve", "\t\t( 0, 30 )", "\t\t( 20, 28 )", "\tEnd ShroudCurve",
    "\tBegin LeadingEdgeCurve", "\t\t( 2, 10 )", "\t\t( 2, 30 )", "\tEnd LeadingEdgeCurve", "End Meridional", ""]))
blade = cell("BladeGen", "Blade Design")
print("Import Existing Case... ->", choose("Import Existing Case...", blade, FilePath=bgd), "case file:", prop(GetTurboGeometryProperties(Container=blade), "BGCaseFile"))
print("entries on the BladeGen cell now:", list(GetGuiOperations(Component=blade)["Enabled"]))
from Melmedex.Utilities import ApplicationConfiguration
configuration = ApplicationConfiguration.DefaultConfiguration
installRoot, configuration.WorkbenchInstallRootDirectoryPath = configuration.WorkbenchInstallRootDirectoryPath, programs   # NDFUserIO is found below it
ndf = Path.Combine(work, "stage.ndf")
File.WriteAllText(ndf, "NDF\nBladerow: rotor\n" + File.ReadAllText(bgd) + "End Bladerow\nBladerow: stator\n" + File.ReadAllText(bgd).replace("= 7", "= 11") + "End Bladerow\n")
stage = cell("BladeGen", "Blade Design")
print("Import Existing Case... of a two-row NDF, row stator chosen ->", choose("Import Existing Case...", stage, FilePath=ndf, Choice="stator"), "case:",
      [l.strip() for l in File.ReadAllLines(prop(prop(GetTurboGeometryProperties(Container=stage), "BGCaseFile"), "Location")) if "NumMainBlades" in l])
configuration.WorkbenchInstallRootDirectoryPath = installRoot
print("Edit... on BladeGen ->", choose("Edit...", blade))
print("Create New Blade CFD Mesh ->", choose("Create New Blade CFD Mesh", blade), "mesh cells:", len(cells("TS Mesh")))
print("Create New/Geometry on BladeGen ->", choose("BladeDesignToNewGeometry", blade))
UpdateBladeDesign(Container=blade)
UpdateTurboGridMesh(Container=cells("TS Mesh")[-1])
inf = prop(prop(GetTurboGeometryProperties(Container=blade), "FileName"), "Location")
loose = cell("TurboGrid", "Turbo Mesh")
print("Load BladeGen (Beta) ->", choose("ImportBladeGenInfoToTurboMesh", loose, FilePath=inf), "files of the mesh cell:", [Path.GetFileName(prop(f, "Location")) for f in GetFilesForContainer(Container=loose)])

# 4. Files and operating points of a Turbo Setup
case = Path.Combine(work, "setup.tst")
print("Write Case File... ->", choose("Write Case File...", setup, FilePath=case), "wrote", System.IO.FileInfo(case).Length, "bytes")
other = cell("TurboSetup", "Turbo Setup")
print("Read Case File... ->", choose("Read Case File...", other, FilePath=case), "speed read:", prop(GetTurboSetupProperties(Container=other), "Omega"))
print("Write Operating Points ->", choose("WriteOperatingPointsToParameterManager", setup), "parameters:", len(GetAllParameters()))
print("Read Operating Points ->", choose("ReadOperatingPointsFromParameterManager", setup))
print("Read Results ->", choose("ReadPerformanceMapResults", setup))

# 5. Reinitialize a Turbo Mesh
meshProps = project.GetAllDataReferences(mesh)[0]
SetEntityProperty(Entity=meshProps, PropertyName="SelectedBladerowNum", Value=2)
print("Reinitialize ->", choose("ReinitializeTurboMesh", mesh), "mesh prefix:", prop(meshProps, "MeshNamePrefix"))
print("Create New submenu (holds Clear Old Solution Data) ->", choose("Create New", mesh))

# 3b. A BladeGen file in the Files view: Import File (the submenu) and Import onto Schematic make a BladeGen system of it
file = RegisterFile(FilePath=bgd, FileType=GetFileType(FileTypeName="BladeGen"))
print("entries on", Path.GetFileName(bgd), ":", list(GetGuiOperations(Component=file)["Enabled"]))
before = len(cells("TS Geometry"))
print("Import File/Import onto Schematic ->", choose("Import onto Schematic", file), "; BladeGen cells:", before, "->", len(cells("TS Geometry")))
