# TurboSystem journal (part 005). Start the host with MELMEDEX_PLATFORM=Win64 (the Vista, Setup and PerformanceMap
# templates and the Windows code paths need it), placeholder sc90c68.dll and CCM.dll beside the add-in (Load only
# checks they exist) and the programs stand-in's settings the README gives (CFX_PROGRAMS_DIR, its cmd on PATH).

# The Vista blade-design systems and their cells; property queries; applicability; editors; duplicating a cell
import clr
clr.AddReference("Melmedex.Framework")
from Melmedex.Core.Commands import Output
from Melmedex.Core.DataModel.ProjectSystem import DataContainerReference
queries = {"Blade Design": None, "Blade Design CCM": GetVistaCCMProperties, "Meanline": GetVistaAFDMeanlineProperties, "Design": GetVistaAFDDesignProperties,
           "Analysis": GetVistaAFDAnalysisProperties, "Turbo Setup": GetTurboSetupProperties, "Performance Map": GetPerformanceMapProperties}
bladeDesign = {"VistaRTD": GetVistaRTDProperties, "VistaCCD": GetVistaCCDProperties, "VistaCCD (with CCM)": GetVistaCCDProperties, "VistaCPD": GetVistaCPDProperties}
cells = {}
for template, components in (("VistaRTD", ["Blade Design"]), ("VistaCCD", ["Blade Design"]), ("VistaCCD (with CCM)", ["Blade Design", "Blade Design CCM"]),
                             ("VistaCPD", ["Blade Design"]), ("VistaAFD", ["Meanline", "Design", "Analysis"]), ("TurboSetup", ["Turbo Setup"]), ("PerformanceMap", ["Performance Map"])):
    system = CreateSystemFromTemplate(TemplateName=template, Name=template.replace(" ", "").replace("(", "").replace(")", ""))
    for component in components:
        container = GetContainerForSystemComponent(System=system, ComponentName=component)
        entity = (queries[component] or bladeDesign[template])(Container=container)
        cells[template + "/" + component] = (container, entity)
        print(template, "/", component, "->", container.Name, entity)

# property queries and entity properties
container, cpd = cells["VistaCPD/Blade Design"]
print("CPD inputs:", GetEntityProperty(Entity=cpd, PropertyName="VolFlow"), GetEntityProperty(Entity=cpd, PropertyName="Speed"), GetEntityProperty(Entity=cpd, PropertyName="Head"))
print("AFD design entity:", GetVistaAFDDesignProperties(Container=cells["VistaAFD/Design"][0]), "type", GetEntityProperty(Entity=cells["VistaAFD/Design"][1], PropertyName="IGV"))

# applicability handlers show and hide members by option
meanline = cells["VistaAFD/Meanline"][1]
print("AFD meanline members:", len(GetApplicableMembers(Entity=meanline)))
analysis = cells["VistaAFD/Analysis"][1]
before = GetApplicableMembers(Entity=analysis)
SetEntityProperty(Entity=analysis, PropertyName="OGV", Value=False)
after = GetApplicableMembers(Entity=analysis)
print("AFD analysis without OGV hides:", sorted(set(before) - set(after)))
SetEntityProperty(Entity=cpd, PropertyName="EfficiencyOption", Value="USERVOLUMETRIC")   # the volumetric efficiency follows from the others
SetEntityProperty(Entity=cpd, PropertyName="PumpEffUser", Value=0.7)
print("CPD user efficiencies shown:", [m for m in GetApplicableMembers(Entity=cpd) if m.endswith("EffUser")], "correlations:", GetEntityProperty(Entity=cpd, PropertyName="EffCorrel"),
      "volumetric:", GetEntityProperty(Entity=cpd, PropertyName="VolEffUser"))

# editors: each Edit command opens the object's editor (headless: the form returns at once)
for key, command in (("VistaRTD/Blade Design", EditVistaToolsBladeDesign), ("VistaAFD/Design", EditVistaToolsBladeDesign), ("VistaCCD (with CCM)/Blade Design CCM", EditVistaToolsBladeDesign),
                     ("TurboSetup/Turbo Setup", EditTurboSetup), ("PerformanceMap/Performance Map", EditPerformanceMap)):
    command(Container=cells[key][0])
    print("edited", key)

# the fan cells hand their inputs on: meanline -> design -> analysis (the design and analysis cells run the fan solver)
for component in ("Meanline", "Design", "Analysis"):
    UpdateVistaToolsBladeDesign(Container=cells["VistaAFD/" + component][0])
print("AFD analysis after the chain:", [(n, str(GetEntityProperty(Entity=analysis, PropertyName=n))) for n in ("MassFlow", "Diameter", "Power", "EtaTT", "PhiMean")])

# the CCM blade design cell takes the meanline results of the CCD cell before it
for component in ("Blade Design", "Blade Design CCM"):
    UpdateVistaToolsBladeDesign(Container=cells["VistaCCD (with CCM)/" + component][0])
ccm = cells["VistaCCD (with CCM)/Blade Design CCM"][1]
print("CCM blade design from the CCD cell:", [(n, str(GetEntityProperty(Entity=ccm, PropertyName=n))) for n in ("D5", "B5", "BetaBlade5", "NMain", "NSplit")])

# duplicating a cell copies its data objects into a new container
SetEntityProperty(Entity=cpd, PropertyName="Head", Value="32 [m]")
created = Output[DataContainerReference]()
DuplicateTSBaseContainer(Name="VistaCPD copy", Container=container, UpstreamContainerMap={}, AllSystemProperties=None, CreatedContainer=created)
copied = GetVistaCPDProperties(Container=created.Get())
print("duplicate:", copied, "Head", GetEntityProperty(Entity=copied, PropertyName="Head"))
setupCell = cells["TurboSetup/Turbo Setup"][0]
DuplicateTSBaseContainer(Name="TurboSetup copy", Container=setupCell, UpstreamContainerMap={}, AllSystemProperties=None, CreatedContainer=created)
print("duplicate of a turbo setup:", GetTurboSetupProperties(Container=created.Get()), "speed", GetEntityProperty(Entity=GetTurboSetupProperties(Container=created.Get()), PropertyName="Omega"))

# a project saved by release 14.5 (the RTD inlet angle still stored, its impeller length under the old name, the RTD
# migrations not applied) is opened: the add-in's migration handlers bring it to this release
clr.AddReference("System.Xml.Linq")
import System
from System.IO import Path, Directory
from System.Xml.Linq import XDocument, XElement, XAttribute, XName
from Melmedex.Core.DataSpecs import ScriptSyntaxHelper
rtd = cells["VistaRTD/Blade Design"][1]
SetEntityProperty(Entity=rtd, PropertyName="InletOption", Value="Swirl")
SetEntityProperty(Entity=rtd, PropertyName="ImpellerLengthUser", Value=0.3)
folder = Path.Combine(Path.GetTempPath(), "turbo_system_r145_" + System.Guid.NewGuid().ToString("N"))
Directory.CreateDirectory(folder)
path = Path.Combine(folder, "turbo_system_r145.wbpj")
Save(FilePath=path)
document = XDocument.Load(path)
for value in document.Root.Elements(XName.Get("value")):
    if value.Attribute(XName.Get("key")).Value == "applied-migrations":
        value.Value = "\n".join([name for name in value.Value.split("\n") if "VistaRTD" not in name])
document.Root.Add(XElement(XName.Get("value"), XAttribute(XName.Get("key"), "project-version"), "145"))
for value in document.Descendants(XName.Get("value")):
    if value.Attribute(XName.Get("key")).Value == "member-data" and "InletOption" in value.Value:
        members = ScriptSyntaxHelper.ConvertStringToDictionary(value.Value)
        length = members["ImpellerLengthUser"]
        members.Remove("ImpellerLengthUser")
        members.Remove("ImpellerLength")
        members["ImpellerLength"] = length
        members["InletAngle"] = "16 [degree]"
        value.Value = ScriptSyntaxHelper.ConvertDictionaryToString(members)
document.Save(path)
Open(FilePath=path)
print("after migration: impeller length", GetEntityProperty(Entity=rtd, PropertyName="ImpellerLengthUser"), "inlet flow angle", GetEntityProperty(Entity=rtd, PropertyName="Alpha2User"))
# a project that records no release (as this host saves it) is of this release: opened with an RTD handler not applied
Save(FilePath=path)
document = XDocument.Load(path)
for value in document.Root.Elements(XName.Get("value")):
    if value.Attribute(XName.Get("key")).Value == "applied-migrations":
        value.Value = value.Value.replace("Melmedex.TurboSystem.TSBase.TSBaseAddin:VistaRTDHandler.16.0.0.0", "")
document.Save(path)
Open(FilePath=path)
print("without a recorded release: impeller length", GetEntityProperty(Entity=rtd, PropertyName="ImpellerLengthUser"))

# BladeGen import, blade design update, TurboGrid mesh (create, update, refresh, edit, reinitialize, INF import,
# user data duplication). Needs the TurboSystem programs stand-in: CFX_PROGRAMS_DIR=$PWD/stubs/Programs/TurboSystem/bin/Debug/cfx
import clr
clr.AddReference("Melmedex.Framework")
from System.IO import Path, File, Directory
from Melmedex.Framework import HostApplication
from Melmedex.ProjectSchematic.Queries import GetAllSystemsQuery

def newest_system(template):
    context = HostApplication.Current.RootContext
    return [s for s in GetAllSystemsQuery.InvokeAndWait(context) if context.Project.Bind(s).TemplateName == template][-1]

def prop(entity, name):
    return GetEntityProperty(Entity=entity, PropertyName=name)

def location(file):
    return None if file is None else prop(file, "Location")

work = Path.Combine(Path.GetTempPath(), "turbo_system_journal")
Directory.CreateDirectory(work)
bgd = Path.Combine(work, "rotor.bgd")
File.WriteAllText(bgd, "\n".join(["BladeGen case", "Begin Model", "\tNumMainBlades = 7", "\tGeometryUnits=MM", "End Model",
    "Begin Meridional", "\tBegin HubCurve", "\t\t( 0, 10 )", "\t\t( 20, 12 )", "\tEnd HubCurve",
    "\tBegin ShroudCurve", "\t\t( 0, 30 )", "\t\t( 20, 28 )", "\tEnd ShroudCurve",
    "\tBegin LeadingEdgeCurve", "\t\t( 2, 10 )", "\t\t( 2, 30 )", "\tEnd LeadingEdgeCurve", "End Meridional", ""]))

blade = GetContainerForSystemComponent(System=CreateSystemFromTemplate(TemplateName="BladeGen"), ComponentName="Blade Design")
print("ImportBladeGenCase: blade rows to choose from:", list(ImportBladeGenCase(Container=blade, FilePath=bgd)))
geometry = GetTurboGeometryProperties(Container=blade)
print("BladeGen case file:", Path.GetFileName(location(prop(geometry, "BGCaseFile"))))
UpdateBladeDesign(Container=blade)

ImportBladeGenFileToNewSystemCommand(FilePath=bgd)
imported = GetContainerForSystemComponent(System=newest_system("BladeGen"), ComponentName="Blade Design")
print("ImportBladeGenFileToNewSystemCommand: new BladeGen cell", imported, "case", Path.GetFileName(location(prop(GetTurboGeometryProperties(Container=imported), "BGCaseFile"))))

CreateNewBladeMesh(Container=blade)
mesh = GetContainerForSystemComponent(System=newest_system("TurboGrid"), ComponentName="Turbo Mesh")
turboMesh = GetTurboMeshEntity(Container=mesh)
UpdateTurboGridMesh(Container=mesh)
meshFile = location(prop(turboMesh, "DEFFile"))
meshLines = File.ReadAllLines(meshFile)
print("UpdateTurboGridMesh: mesh file", Path.GetFileName(meshFile), "made from", Path.GetFileName(meshLines[1][len("Geometry: "):]), [l for l in meshLines if l.startswith("Number of Blade Sets")])
RefreshMesh(Container=mesh)
print("RefreshMesh: mesh file after the refresh:", location(prop(turboMesh, "DEFFile")))
EditMesh(Container=mesh, Interactive=False, TopologySuspended=False)
print("EditMesh: the editor made a mesh again:", prop(turboMesh, "IsMeshAvailable"))
ExitExternalApp(Container=mesh, ExitApp=True)
SetEntityProperty(Entity=turboMesh, PropertyName="InitCCL", Value="MESH DATA:\n  Target Mesh Node Count = 250000\nEND\n")
UpdateTurboGridMesh(Container=mesh)
print("UpdateTurboGridMesh with initialization CCL (through the editor):", [l.strip() for l in File.ReadAllLines(location(prop(turboMesh, "DEFFile"))) if "Node Count" in l])
ReinitializeTurboGridMesh(Container=mesh)
print("ReinitializeTurboGridMesh: blade row", prop(turboMesh, "SelectedBladerowNum"), "mesh prefix", prop(turboMesh, "MeshNamePrefix"))

inf = location(prop(geometry, "FileName"))
loose = GetContainerForSystemComponent(System=CreateSystemFromTemplate(TemplateName="TurboGrid"), ComponentName="Turbo Mesh")
ImportBladeGenInfoToTurboMesh(Container=loose, FileName=inf)
print("ImportBladeGenInfoToTurboMesh:", Path.GetFileName(inf), "registered with the mesh cell:", [Path.GetFileName(location(f)) for f in GetFilesForContainer(Container=loose)])
DuplicateTurboMeshUserData(Container=loose, SourceContainer=mesh)
print("DuplicateTurboMeshUserData: inlet/outlet blocks", prop(GetTurboMeshEntity(Container=loose), "InletBlock"), prop(GetTurboMeshEntity(Container=loose), "OutletBlock"),
      "- the editor's state:", len((prop(GetTurboMeshEntity(Container=loose), "GeneralState") or "").splitlines()), "lines of CCL")

# A neutral data file (.ndf) of two blade rows: the import lists the rows, ImportSelectedBladerow takes one. The
# converter NDFUserIO is found below the install root, here the programs stand-in's folder for these two calls.
from System import Environment
from Melmedex.Utilities import ApplicationConfiguration
installRoot = ApplicationConfiguration.DefaultConfiguration.WorkbenchInstallRootDirectoryPath
ApplicationConfiguration.DefaultConfiguration.WorkbenchInstallRootDirectoryPath = Environment.GetEnvironmentVariable("CFX_PROGRAMS_DIR")
ndf = Path.Combine(work, "stage.ndf")
File.WriteAllText(ndf, "NDF (stand-in)\nBladerow: rotor\n" + File.ReadAllText(bgd) + "End Bladerow\nBladerow: stator\n" + File.ReadAllText(bgd).replace("= 7", "= 11") + "End Bladerow\n")
stage = GetContainerForSystemComponent(System=CreateSystemFromTemplate(TemplateName="BladeGen", Name="Stage"), ComponentName="Blade Design")
rows = list(ImportBladeGenCase(Container=stage, FilePath=ndf))
ImportSelectedBladerow(Container=stage, Filename="stage_" + rows[1] + ".bgd")   # the converter wrote one <case>_<row>.bgd per row
ApplicationConfiguration.DefaultConfiguration.WorkbenchInstallRootDirectoryPath = installRoot
print("ImportBladeGenCase of", Path.GetFileName(ndf), "offers", rows, "; ImportSelectedBladerow took",
    Path.GetFileName(location(prop(GetTurboGeometryProperties(Container=stage), "BGCaseFile"))), [l.strip() for l in File.ReadAllLines(location(prop(GetTurboGeometryProperties(Container=stage), "BGCaseFile"))) if "NumMainBlades" in l])

# The VistaRTD block of a BladeGen file read into a Vista cell
rtdFile = Path.Combine(work, "rtd.bgd")
File.WriteAllText(rtdFile, "\n".join(["BladeGen case", "$$$VistaRTD", "15.0", "50000", "1100", "400", "3.5", "0.8", "0.7", "1.2", "# geometry", "0.3", "11",
    "17", "1.5", "1.0", "0", "3", "1005", "287", "#True#", "40", "1", "0.85", "1", "-20", "70", ""]))
imported = GetContainerForSystemComponent(System=CreateSystemFromTemplate(TemplateName="VistaRTD", Name="RTDImport"), ComponentName="Blade Design")
ImportBladeGenFileToVistaTools(Container=imported, FileName=rtdFile)
design = GetVistaRTDProperties(Container=imported)
print("ImportBladeGenFileToVistaTools:", [(p, str(prop(design, p))) for p in ["Omega", "ImpellerNumber", "MassFlow", "EtaUser", "Alpha3User"]])

# BladeGen export of a Vista design (WriteBGIFile through CreateBladeDesignFromVistaTools, WriteJScript through
# CreateGeometryFromvistaTools) and geometry from a blade design. CreateGeometryFromBladeDesign runs the BladeGen model
# checker through the Windows command shell: put the stand-in's cmd on PATH ($CFX_PROGRAMS_DIR/bin).
rtd = GetContainerForSystemComponent(System=CreateSystemFromTemplate(TemplateName="VistaRTD", Name="RTD"), ComponentName="Blade Design")
UpdateVistaToolsBladeDesign(Container=rtd)
fromVista = CreateBladeDesignFromVistaTools(Container=rtd)
case = File.ReadAllLines(location(prop(GetTurboGeometryProperties(Container=fromVista), "BGCaseFile")))
print("CreateBladeDesignFromVistaTools: BladeGen cell", fromVista, "case with", [l.strip() for l in case if "NumMainBlades" in l or "DeviceType" in l])
geometry = CreateGeometryFromvistaTools(Container=rtd)
script = list(GetAnalysisCellProperties(Container=geometry)["Scripts"])[-1]
print("CreateGeometryFromvistaTools: geometry cell", geometry, "ran a", len(script.splitlines()), "line script")
CreateGeometryFromBladeDesign(Container=fromVista)
script = list(GetAnalysisCellProperties(Container=GetContainerForSystemComponent(System=newest_system("Geometry"), ComponentName="Geometry"))["Scripts"])[-1]
print("CreateGeometryFromBladeDesign: geometry script loads", [l.strip() for l in script.splitlines() if "CreateComponentByBGD" in l and not l.strip().startswith("//")])

# Systems made downstream of a design or a turbo setup with the data their cells hand on, turbo setup
# case files, operating points and parameters, performance map results, update and refresh.
# The downstream systems (Geometry, Turbomachinery Fluid Flow, Vista TF, Throughflow) come from the AnalysisSystems
# stand-in; the performance map copies a CFX report template into CFX_USER_TEMPLATES (default: the user's app data).
import clr
clr.AddReference("Melmedex.Framework")
from System.IO import Path, File
from Melmedex.Core.Commands import Output
from Melmedex.Core.DataModel.ProjectSystem import DataContainerReference
from Melmedex.Framework import HostApplication
from Melmedex.ProjectSchematic.Queries import GetAllSystemsQuery

def newest(template):
    context = HostApplication.Current.RootContext
    return [s for s in GetAllSystemsQuery.InvokeAndWait(context) if context.Project.Bind(s).TemplateName == template][-1]

def cell(system, component):
    return GetContainerForSystemComponent(System=system, ComponentName=component)

def props(container):
    return GetAnalysisCellProperties(Container=container)

ccd = cell(CreateSystemFromTemplate(TemplateName="VistaCCD", Name="CCD"), "Blade Design")
UpdateVistaToolsBladeDesign(Container=ccd)
RefreshVistaToolsBladeDesign(Container=ccd)
design = GetVistaCCDProperties(Container=ccd)
print("UpdateVistaToolsBladeDesign: CCD impeller tip diameter", GetEntityProperty(Entity=design, PropertyName="D5"), "isentropic efficiency", GetEntityProperty(Entity=design, PropertyName="EtaIsen"))

CreateThroughflowFromVistaTools(Container=ccd)
throughflow = newest("Throughflow")
tfSetup = props(cell(throughflow, "Setup"))
print("CreateThroughflowFromVistaTools: throughflow setup takes", tfSetup["MassFlow"], tfSetup["RotationalSpeed"], tfSetup["FluidOption"],
      "- geometry ran", len(props(cell(throughflow, "Geometry"))["Scripts"]), "script of the design")
CreateTFFromVistaTools(Container=ccd)
tf = newest("Vista TF")
print("CreateTFFromVistaTools: Vista TF setup inlet", props(cell(tf, "Setup"))["InletPt"], props(cell(tf, "Setup"))["InletTt"],
      "- its sources:", dict((pair.Key, [c.Name for c in pair.Value]) for pair in GetSourcesForContainer(Container=cell(tf, "Setup"))))

CreateTFFromVistaTools(Container=ccd, UseBladegen=True)   # through BladeGen's batch converter (the programs stand-in)
print("CreateTFFromVistaTools with BladeGen: Vista TF setup sources",
      dict((pair.Key, [c.Name for c in pair.Value]) for pair in GetSourcesForContainer(Container=cell(newest("Vista TF"), "Setup"))))

ts = CreateTurboSetupFromVistaTools(Container=ccd)
setup = GetTurboSetupProperties(Container=ts)
print("CreateTurboSetupFromVistaTools: turbo setup", ts, "base duty", GetEntityProperty(Entity=setup, PropertyName="Omega"), GetEntityProperty(Entity=setup, PropertyName="MassFlow"))
tfSetupCell = CreateThroughflowFromTurboSetup(Container=ts)
print("CreateThroughflowFromTurboSetup: throughflow setup", tfSetupCell, "takes the gas constant", props(tfSetupCell)["RGas"])
tff = CreateTurboflowFromTurboSetup(Container=ts)
ccl = props(cell(tff, "Setup"))["InitCCL"]
mesh = GetTurboMeshEntity(Container=cell(tff, "Turbo Mesh"))
print("CreateTurboflowFromTurboSetup:", tff, "- CFX setup starts from", len(ccl.splitlines()), "lines of CCL, mesh prefix",
      GetEntityProperty(Entity=mesh, PropertyName="MeshNamePrefix"), "- report", props(cell(tff, "Results"))["ReportName"])
created = Output[DataContainerReference]()
CreateMeshContainer(Name="Mesh", CreatedContainer=created)
print("CreateMeshContainer:", created.Get(), GetTurboMeshEntity(Container=created.Get()))

# turbo setup case files: a case with two speed lines read in and written out again
work = Path.Combine(Path.GetTempPath(), "turbo_system_journal")
caseIn, caseOut = Path.Combine(work, "setup_in.xml"), Path.Combine(work, "setup_out.xml")
File.WriteAllText(caseIn, """<?xml version="1.0" encoding="utf-8"?>
<TurboSetup>
  <StagnationProperties><InletStagnationTemperature>300 [K]</InletStagnationTemperature><InletStagnationPressure>1 [bar]</InletStagnationPressure></StagnationProperties>
  <BaseDuty><RotationalSpeed>30000 [rev min^-1]</RotationalSpeed><MassFlowRate>1.2 [kg s^-1]</MassFlowRate></BaseDuty>
  <Speedlines>
    <RotationalSpeed value="100"><MinFlow>0.8 [kg s^-1]</MinFlow><MaxFlow>1.4 [kg s^-1]</MaxFlow><MassFlowRate>0.9 [kg s^-1]</MassFlowRate><MassFlowRate>1.1 [kg s^-1]</MassFlowRate><MassFlowRate>1.3 [kg s^-1]</MassFlowRate></RotationalSpeed>
    <RotationalSpeed value="80"><MinFlow>0.6 [kg s^-1]</MinFlow><MaxFlow>1.1 [kg s^-1]</MaxFlow><MassFlowRate>0.7 [kg s^-1]</MassFlowRate><MassFlowRate>0.95 [kg s^-1]</MassFlowRate></RotationalSpeed>
  </Speedlines>
</TurboSetup>""")
ReadTurboSetupFile(Container=ts, Filename=caseIn)
WriteTurboSetupFile(Container=ts, Filename=caseOut)
ReadTurboSetupFile(Container=ts, Filename=caseOut)
print("ReadTurboSetupFile/WriteTurboSetupFile: speed lines", GetEntityProperty(Entity=setup, PropertyName="NSpeeds"), "flows",
      GetEntityProperty(Entity=setup, PropertyName="NFlow1"), GetEntityProperty(Entity=setup, PropertyName="NFlow2"), "written back:",
      [l.strip() for l in File.ReadAllLines(caseOut) if "RotationalSpeed value" in l or "<MassFlowRate>0.95" in l])
UpdateTurboSetup(Container=ts)
RefreshTurboSetup(Container=ts)

# operating points and parameters: each flow point of the map becomes a design point
WriteOperatingPointsToParameterManager(Container=ts)
points = GetEntityProperty(Entity=setup, PropertyName="OperatingPts")
print("WriteOperatingPointsToParameterManager: design points", [d.Name for d in GetAllDesignPoints()], "speed line 2:", [p.Name for p in points[1] if p])
massParam = GetEntityProperty(Entity=setup, PropertyName="MassParam")
SetParameterInDP(DesignPoint=points[1][0], Parameter=massParam, Expression="0.75 [kg s^-1]")
ReadOperatingPointsFromParameterManager(Container=ts)
print("SetParameterInDP + ReadOperatingPointsFromParameterManager: speed line 2, flow 1 now", GetEntityProperty(Entity=setup, PropertyName="Speed2MassFlow1"))
iterations = CreateInputParameterForPerformanceMap(Container=ts, Property="MaxIterParam", Default="200", DisplayText="Max Iterations")
dp = CreateDP()
more = CreateDesignPoints(NumberOfPoints=2)
SetParameterInDP(DesignPoint=dp, Parameter=iterations, Expression="500")
print("CreateInputParameterForPerformanceMap/CreateDP/CreateDesignPoints:", iterations.Name, "is", GetParameterValueForDesignPoint(DesignPoint=dp, Parameter=iterations), "in", dp.Name, "- new", [d.Name for d in more])
DeleteDP(DesignPoint=dp)
for d in more:
    DeleteDP(DesignPoint=d)
print("DeleteDP: design points left", len(GetAllDesignPoints()))

# performance map: a flow system whose results are read back at each operating point
perfMap = CreatePerformanceMapFromTurboSetup(Container=ts)
results = GetResultsParameters(ResultsContainer=cell(perfMap, "Results"))
print("CreatePerformanceMapFromTurboSetup:", perfMap, "- results", [GetEntityProperty(Entity=p, PropertyName="DisplayText") for p in results])
print("GetTurboFluidFlowSystemsForTurboSetup:", GetTurboFluidFlowSystemsForTurboSetup(Container=ts))
print("ReadPerformanceMapResults:", ReadPerformanceMapResults(Container=ts))
def named(values):
    return dict((GetEntityProperty(Entity=pair.Key, PropertyName="DisplayText"), str(pair.Value)) for pair in values)
print("base duty results:", named(GetEntityProperty(Entity=setup, PropertyName="BaseDutyResults")[perfMap]))
print("speed line 2, flow 1 results:", named(GetEntityProperty(Entity=setup, PropertyName="Results")[perfMap][1][0]))
ts2 = cell(CreateSystemFromTemplate(TemplateName="TurboSetup", Name="TS2"), "Turbo Setup")   # a second setup (base duty 0.8 kg/s) with its own map
File.WriteAllText(caseOut, File.ReadAllText(caseIn).replace("<MassFlowRate>1.2", "<MassFlowRate>0.8"))
ReadTurboSetupFile(Container=ts2, Filename=caseOut)
WriteOperatingPointsToParameterManager(Container=ts2)
perfMap2 = CreatePerformanceMapFromTurboSetup(Container=ts2)
ReadPerformanceMapResults(Container=ts2)
print("second map's base duty results:", named(GetEntityProperty(Entity=GetTurboSetupProperties(Container=ts2), PropertyName="BaseDutyResults")[perfMap2]))
DisplayTurboSetupResults(Container=ts)
perfMapCell = cell(CreateSystemFromTemplate(TemplateName="PerformanceMap", Name="PM"), "Performance Map")
UpdatePerformanceMap(Container=perfMapCell)
RefreshPerformanceMap(Container=perfMapCell)
print("UpdatePerformanceMap/RefreshPerformanceMap:", GetPerformanceMapProperties(Container=perfMapCell))

# BladeGen geometry to Vista TF: the Vista TF system made with a BladeGen cell (CreateTFFromVistaTools with UseBladegen=True above) takes that cell's
# geometry: updating its setup retrieves the cell's TFGeometryProvider data, which runs the BladeGen user IO tools
# VistaTFCompatCheck and VistaTFUIO on the case (through the programs stand-in's cmd on PATH) and reads the .geo back.
tfBG = [c for c in [cell(s, "Setup") for s in GetAllSystemsQuery.InvokeAndWait(HostApplication.Current.RootContext)
        if HostApplication.Current.RootContext.Project.Bind(s).TemplateName == "Vista TF"] if "VistaGeometry" in GetSourcesForContainer(Container=c)][-1]
UpdateVistaTFSetup(Container=tfBG)
tfProps = props(tfBG)
print("Vista TF from BladeGen: machine type", tfProps["MachineType"], "blade rows", tfProps["NumBladeRows"], "-", len(tfProps["GeoData"].splitlines()), "lines of .geo:",
      [l for l in tfProps["GeoData"].splitlines()[:3]])
