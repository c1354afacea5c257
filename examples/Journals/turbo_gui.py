# TurboSystem GUI journal: the context-menu entries of a selected component or file, and the entries invoked on
# them by their menu names as a user's menu choice would (InvokeGuiOperation; FilePath and Choice answer the dialogs
# they open). Selecting a component raises the UI's selection event.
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

# 2. Create New: each entry chosen by its menu name in the state its check enables. The host reports a cell's state:
#    Unattempted before its update ran, UpToDate after, RefreshRequired when its upstream changed since.
def state(container):
    return GetComponentState(Component=GetComponentsForContainer(Container=container)[0])
def created(container):
    return [e for e in GetGuiOperations(Component=container)["Enabled"] if e.startswith("Create New/")]
print("VistaCPD cell", state(cpd), "offers", created(cpd))
for entry in ("Throughflow", "Throughflow (BladeGen)", "Geometry", "BladeGen"):
    print("Create New/" + entry, "on VistaCPD ->", choose("Create New/" + entry, cpd))
# The entries offered on an Unattempted Vista turbine or compressor cell: its editor computes the design while the user
# edits it (here once its speed is set), before any update of the cell, and each entry takes that geometry
from Melmedex.Core.Units import Quantity
def made(entry, container):
    before = set(project.GetContainers())
    return choose(entry, container), sorted(set(str(c.Type).split(":")[-1] for c in project.GetContainers() if c not in before))
for template, properties, speed in (("VistaRTD", GetVistaRTDProperties, 150000), ("VistaCCD", GetVistaCCDProperties, 60000)):
    vista = cell(template, "Blade Design")
    design = properties(Container=vista)
    SetEntityProperty(Entity=design, PropertyName="Omega", Value=Quantity(speed, "rev min^-1"))
    print(template, "hub control points:", len(prop(design, "HubCtrlX")), end="")
    print("; Edit... ->", choose("Edit...", vista), "hub control points:", len(prop(design, "HubCtrlX")), "; cell", state(vista), "offers", created(vista))
    for entry in created(vista):
        print("  " + entry, "->", made(entry, vista))
ccd = cell("VistaCCD", "Blade Design")
UpdateVistaToolsBladeDesign(Container=ccd)
print("VistaCCD cell", state(ccd), "offers", created(ccd))
print("Create New/Turbo Setup ->", choose("Create New/Turbo Setup", ccd))
setup = cells("TS Setup")[-1]
print("  new Turbo Setup speed:", prop(GetTurboSetupProperties(Container=setup), "Omega"), "(design:", prop(GetVistaCCDProperties(Container=ccd), "Omega"), ")")
for entry in ("Turbomachinery Fluid Flow (BladeEditor)", "Turbomachinery Fluid Flow (BladeGen)"):
    print("Create New/" + entry, "->", choose("Create New/" + entry, ccd))
withCCM = CreateSystemFromTemplate(TemplateName="VistaCCD (with CCM)")
design, ccm = [GetContainerForSystemComponent(System=withCCM, ComponentName=n) for n in ("Blade Design", "Blade Design CCM")]
UpdateVistaToolsBladeDesign(Container=design)
UpdateVistaToolsBladeDesign(Container=ccm)
print("CCM cell after its update:", state(ccm), end="")
UpdateVistaToolsBladeDesign(Container=design)
print("; after its upstream design updated again:", state(ccm))
fresh = cell("TurboSetup", "Turbo Setup")
print("new Turbo Setup cell", state(fresh), "offers", created(fresh))
print("Create New from it ->", choose("Create New/Throughflow", fresh), "/", choose("Create New/Turbomachinery Fluid Flow", fresh))
UpdateVistaToolsBladeDesign(Container=cpd)
print("VistaCPD cell", state(cpd), "; Create New/Volute needs the state Unknown, which the host reports for no cell: enabled", "Create New/Volute" in created(cpd))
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
print("Create New/Geometry of a BladeGen cell needs the state Unknown too: enabled", "Create New/Geometry" in created(blade))
UpdateBladeDesign(Container=blade)
UpdateTurboGridMesh(Container=cells("TS Mesh")[-1])
inf = prop(prop(GetTurboGeometryProperties(Container=blade), "FileName"), "Location")
loose = cell("TurboGrid", "Turbo Mesh")
from Melmedex.Core.Preference.Queries import GetPreferenceValueQuery
GetPreferenceValueQuery.Values["ShowBetaOptions"] = True   # the user's preference that shows the beta entries
print("Load BladeGen (Beta) ->", choose("Load BladeGen (Beta)", loose, FilePath=inf), "files of the mesh cell:", [Path.GetFileName(prop(f, "Location")) for f in GetFilesForContainer(Container=loose)])

# 4. Files and operating points of a Turbo Setup
case = Path.Combine(work, "setup.tst")
print("Write Case File... ->", choose("Write Case File...", setup, FilePath=case), "wrote", System.IO.FileInfo(case).Length, "bytes")
other = cell("TurboSetup", "Turbo Setup")
print("Read Case File... ->", choose("Read Case File...", other, FilePath=case), "speed read:", prop(GetTurboSetupProperties(Container=other), "Omega"))
# the entries Write/Read Operating Points (Beta) and Read Results (Beta) are never shown: their commands run them
WriteOperatingPointsToParameterManager(Container=setup)
print("Write Operating Points: parameters:", len(GetAllParameters()))
ReadOperatingPointsFromParameterManager(Container=setup)
print("Read Results: fluid flow systems read:", len(ReadPerformanceMapResults(Container=setup)))

# 5. Reinitialize the Turbo Mesh of the fluid flow system made from the Turbo Setup (its mesh has initialization CCL)
flowMesh = [m for m in cells("TS Mesh") if prop(project.GetAllDataReferences(m)[0], "InitCCL")][-1]
meshProps = project.GetAllDataReferences(flowMesh)[0]
SetEntityProperty(Entity=meshProps, PropertyName="SelectedBladerowNum", Value=2)
print("Reinitialize ->", choose("Reinitialize", flowMesh), "mesh prefix:", prop(meshProps, "MeshNamePrefix"))
print("Create New submenu (holds Clear Old Solution Data) ->", choose("Create New", mesh))

# 6. Selecting a Turbo Mesh (here through its context menu) raises the selection event: the GUI add-in attaches its
#    property translator to the cell (it makes the property table's flow path and blade row records)
from Melmedex.UI import DataReferenceTableModel
newMesh = cell("TurboGrid", "Turbo Mesh")
print("property translator of a new mesh cell:", DataReferenceTableModel.GetPropertyTranslator(newMesh), end="")
GetGuiOperations(Component=newMesh)
print("; once selected:", DataReferenceTableModel.GetPropertyTranslator(newMesh).GetType().Name)

# 3b. A BladeGen file in the Files view: Import File (the submenu) and Import onto Schematic make a BladeGen system of it
file = RegisterFile(FilePath=bgd, FileType=GetFileType(FileTypeName="BladeGen"))
print("entries on", Path.GetFileName(bgd), ":", list(GetGuiOperations(Component=file)["Enabled"]))
before = len(cells("TS Geometry"))
print("Import File/Import onto Schematic ->", choose("Import onto Schematic", file), "; BladeGen cells:", before, "->", len(cells("TS Geometry")))
