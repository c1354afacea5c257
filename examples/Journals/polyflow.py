# Polyflow journal: a POLYFLOW system, a Fluent mesh converted into the setup by polydata_core, the
# setup written by polydata in batch, the setup updated, the solution cell's objects and tools, the GUI
# operations, then the other jobs of the cells. The external programs are the stand-in stubs/Programs/polyflow,
# which the host's build puts below its folder, the install root (AWP_ROOT); the generated scripts run through
# csh. The solve runs the polyflow stand-in through the infrastructure's solver task.
import System
system = CreateSystemFromTemplate(TemplateName="POLYFLOW")
setup = GetContainerForSystemComponent(System=system, ComponentName="Setup")
solution = GetContainerForSystemComponent(System=system, ComponentName="Solution")

mesh = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "polyflow_fluent.msh")
System.IO.File.WriteAllText(mesh, "fluent mesh\nnodes 4\n")
ConvertFluentFile(SetupContainer=setup, FluentFilePath=mesh)
print("setup state after mesh:", GetSetupStatus(Container=setup).State)

console = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "polyflow_edit.cons")
System.IO.File.WriteAllText(console, "\nSTOP\n")
print("setup edited in batch:", EditSetup(SetupContainer=setup, templateMode=False, ConsoleFilePath=console))
UpdateSetup(Container=setup)
print("setup state after edit:", GetSetupStatus(Container=setup).State)

print("solution entity:", GetPolyflowSolution(Container=solution))
print("solution state:", GetSolutionStatus(Container=solution).State)
print("solution settings:", Polyflow.GetSolutionSettings(Container=solution))
UpdateSolution(Container=solution)
print("solution state after solve:", GetSolutionStatus(Container=solution).State)
# the solve settings' members as the property view shows them, through the add-in's applicability evaluator, less the
# polling members the settings' spec hides
print("solve settings shown:", sorted(GetApplicableMembers(Entity=Polyflow.GetSolutionSettings(Container=solution))))
# a second system's setup linked to this solution's mesh data: the host tells the setup of its new source
linked = GetContainerForSystemComponent(System=CreateSystemFromTemplate(TemplateName="POLYFLOW", Name="LINKED"), ComponentName="Setup")
AddSourceToComponent(SourceComponent=GetComponentsForContainer(Container=solution)[0], TargetComponent=GetComponentsForContainer(Container=linked)[0])
print("linked setup's sources:", list(GetSourcesForContainer(Container=linked).Keys))
print("linked setup offers the mesh transfer:", "Preferences.../mesh transfer" in GetGuiOperations(Component=linked)["Enabled"])
StartListingViewer(SolutionContainer=solution, ListingFilePath="")
StartCFDPost(SolutionContainer=solution)
StartStatisticsTool(SolutionContainer=solution)
StartCurveTool(SolutionContainer=solution)
# housekeeping: the solver's temporary progress messages cleared; the development entries (shown with
# MELMEDEX_FRAMEWORK_DEVELOPMENT set) write the system's generated files and content for the listing viewer
print("context menu of the solution:", sorted(GetGuiOperations(Component=solution)["Enabled"]))
ClearTemporaryFiles(Container=solution)
System.Environment.SetEnvironmentVariable("MELMEDEX_FRAMEWORK_DEVELOPMENT", "1")
for name in ["Info Generated files ... (Development)", "Info System Content... (Development)"]:
    print("context menu entry", name, "->", InvokeGuiOperation(Name=name, Component=solution))
System.Environment.SetEnvironmentVariable("MELMEDEX_FRAMEWORK_DEVELOPMENT", None)
# GUI operations of the setup cell as a user chooses them: a UDF imported through its file dialog, the
# editor started and stopped (the confirmation answered Yes)
udf = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "polyflow_law.udf")
System.IO.File.WriteAllText(udf, "udf\n")
print("context menu of the setup:", sorted(GetGuiOperations(Component=setup)["Enabled"]))
print("context menu entry Import Udf ... ->", InvokeGuiOperation(Name="Import Udf ...", Component=setup, FilePath=udf))
System.Environment.SetEnvironmentVariable("POLYFLOW_STANDIN_HOLD", "10")
print("context menu entry Edit... ->", InvokeGuiOperation(Name="Edit...", Component=setup))
System.Environment.SetEnvironmentVariable("POLYFLOW_STANDIN_HOLD", None)
print("while editing:", sorted(GetGuiOperations(Component=setup)["Enabled"]))
System.Threading.Thread.Sleep(2000)  # the editor has started and holds its lock file
print("context menu entry Exit... ->", InvokeGuiOperation(Name="Exit...", Component=setup, Choice="Yes"))
# input parameters read from an .upd file (id, name, value per parameter), then refreshed and deleted
upd = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "polyflow_templates.upd")
System.IO.File.WriteAllText(upd, "ID1\nviscosity\n1.5\nID2\ndensity\n2.0\n")
CreateParameters(SetupContainer=setup, updfilename=upd)
print("parameters:", sorted(GetParameters(Container=setup).Keys))
DeleteParameter(SetupContainer=setup, key="ID2")
RefreshParameters(SetupContainer=setup, updfilename=upd)
DeleteAllParameters(SetupContainer=setup)
print("parameters after delete:", GetParameters(Container=setup).Count)

# a solve running on (the solver stand-in held 6 s) is switched to the background, which needs a saved
# project, and its results are taken when the task is reconnected; a second one is stopped by the Abort entry
import clr
clr.AddReference("Melmedex.Addins.Infrastructure")
clr.AddReference("Melmedex.Framework")
from Melmedex.Addins.Infrastructure.Solving.Data import SolverTask
from Melmedex.Core.DataModel.DataObjects import DataObjectContainer
from Melmedex.Framework import HostApplication
# the host switches the base design point (the cells are exited and their tools stopped first) and back; saving
# the project backs up the solution's files
dp0 = GetBaseDesignPoint()
SetBaseDesignPoint(DesignPoint=CreateDesignPoint(Name="DP1"))
SetBaseDesignPoint(DesignPoint=dp0)
Save(FilePath=System.IO.Path.Combine(HostApplication.Current.Project.FileManager.ProjectDirectory, "polyflow_journal.wbpj"))
def solving():
    System.Environment.SetEnvironmentVariable("POLYFLOW_STANDIN_HOLD", "6")
    t = System.Threading.Thread(System.Threading.ThreadStart(lambda: UpdateSolution(Container=solution)))
    t.Start()
    System.Threading.Thread.Sleep(2500)
    System.Environment.SetEnvironmentVariable("POLYFLOW_STANDIN_HOLD", None)
    return t
t = solving()
print("while solving:", sorted(GetGuiOperations(Component=solution)["Enabled"]))
print("context menu entry Switch Active Solution to Background ->", InvokeGuiOperation(Name="Switch Active Solution to Background", Component=solution))
t.Join()
task = SolverTask.GetSolverTaskDataObject([o for o in HostApplication.Current.Project.GetContainerObjects(solution) if isinstance(o, DataObjectContainer)][0])
while task.IsRunning(): System.Threading.Thread.Sleep(200)
SolverTaskReconnectCommand(Entity=task.GetDataReference())
print("after the background solve:", sorted(GetEntityProperty(Entity=GetPolyflowPost(Container=solution), PropertyName="GeneratedFiles").Keys))
t = solving()
print("context menu entry Abort Update ->", InvokeGuiOperation(Name="Abort Update", Component=solution))
t.Join()
print("solution state after abort:", GetSolutionStatus(Container=solution).State)
# a solve switched to the background and aborted there: the project saved then opens again
t = solving()
InvokeGuiOperation(Name="Switch Active Solution to Background", Component=solution)
t.Join()
print("context menu entry Abort Update (background) ->", InvokeGuiOperation(Name="Abort Update", Component=solution))
Save(FilePath=System.IO.Path.Combine(HostApplication.Current.Project.FileManager.ProjectDirectory, "polyflow_journal.wbpj"))
Open(FilePath=System.IO.Path.Combine(HostApplication.Current.Project.FileManager.ProjectDirectory, "polyflow_journal.wbpj"))
print("opened again after the aborted background solve")

# expert properties reach the solver's input (a reserved name is refused); then a remote solve (the remote
# update option) runs as a job of the solve scripts, and its results are taken when the task is reconnected
from Melmedex.JobManager.Data import JobRunMode
data = [o for o in HostApplication.Current.Project.GetContainerObjects(solution) if isinstance(o, DataObjectContainer)][0]
expert = data.GetDataObjectsByType("ExpertProperties")[0].GetDataReference()
SetEntityProperty(Entity=expert, PropertyName="ExpertPropertiesString", Value="input:Application=other")
try: UpdateSolution(Container=solution)
except Exception as e: print("expert properties:", e)
SetEntityProperty(Entity=expert, PropertyName="ExpertPropertiesString", Value="")
SetEntityProperty(Entity=data.GetDataObjectsByType("ComponentSolveSettingsForAddin")[0].GetDataReference(), PropertyName="UpdateOption", Value=JobRunMode.SchedulerRsm)
UpdateSolution(Container=solution)
task = SolverTask.GetSolverTaskDataObject(data)
while task.IsRunning(): System.Threading.Thread.Sleep(200)
SolverTaskReconnectCommand(Entity=task.GetDataReference())
print("after the remote solve:", sorted(GetEntityProperty(Entity=GetPolyflowPost(Container=solution), PropertyName="GeneratedFiles").Keys))

# ---- a second POLYFLOW system: the other jobs of the cells, each printed with what it gave back ----
tmp = System.IO.Path.GetTempPath()
def f(name, text):
    p = System.IO.Path.Combine(tmp, "polyflow_" + name); System.IO.File.WriteAllText(p, text); return p
def run(label, fn):
    r = fn()
    print(label, "->", r)
    return r
system = CreateSystemFromTemplate(TemplateName="POLYFLOW")
setup = GetContainerForSystemComponent(System=system, ComponentName="Setup")
solution = GetContainerForSystemComponent(System=system, ComponentName="Solution")
# preferences
run("InitSetupPreferences", lambda: InitSetupPreferences(SetupContainer=setup))
run("InitSolutionPreferences", lambda: InitSolutionPreferences(SolutionContainer=solution))
run("StartPreferences", lambda: StartPreferences(Container=setup))
run("Polyflow.LoadPreferences", lambda: Polyflow.LoadPreferences(Container=setup, FilePath=f("prefs.p3rc", "_Preferences_for_Polydata_\np3rc\n1\nGRAPHIC_MODE NONE\n")))
# mesh
run("ConvertGambitFile", lambda: ConvertGambitFile(SetupContainer=setup, NeutralFilePath=f("jobs.neu", "gambit\n")))
run("ConvertPolycemFile", lambda: ConvertPolycemFile(SetupContainer=setup, NeutralFilePath=f("jobs.poly", "polycem\n")))
run("ImportMesh", lambda: ImportMesh(SetupContainer=setup, FilePath=f("jobs.msh", "polyflow mesh\n")))
run("SetMeshFile", lambda: SetMeshFile(SetupContainer=setup, FilePath=f("jobs2.msh", "polyflow mesh 2\n")))
run("GetPolyflowMesh", lambda: GetPolyflowMesh(Container=setup))
run("SetMeshPreferences", lambda: SetMeshPreferences(SetupContainer=setup, meshRestartMode="NoUpstreamMeshFile", meshKey="<undefined>"))
# setup and udf import
run("ImportSetup", lambda: ImportSetup(SetupContainer=setup, FilePath=f("jobs.dat", "BEGIN OPEN\nTASK_FEM\nMESH polyflow_jobs2.msh\nENDOF OPEN\n")))
run("ImportUDF", lambda: ImportUDF(SetupContainer=setup, UdfFilePath=f("jobs.udf", "udf\n")))
run("AddFile", lambda: AddFile(SetupContainer=setup, FilePath=f("jobs.txt", "any\n")))
# editing
System.Environment.SetEnvironmentVariable("POLYFLOW_STANDIN_HOLD", "3")
run("Edit", lambda: Edit(SetupContainer=setup))
System.Threading.Thread.Sleep(1500)
run("Exit", lambda: Exit(Container=setup))
System.Environment.SetEnvironmentVariable("POLYFLOW_STANDIN_HOLD", None)
run("EditSetupNoStop", lambda: EditSetupNoStop(SetupContainer=setup, templateMode=False, ConsoleFilePath=f("jobs.cons", "\nSTOP\n")))
System.Threading.Thread.Sleep(3000)
# setup cell
run("UpdateSetup", lambda: UpdateSetup(Container=setup))
run("GetSetupStatus", lambda: GetSetupStatus(Container=setup).State)
run("RefreshSetup", lambda: RefreshSetup(Container=setup))
run("GetSetupContainerDataPropertiesQuery", lambda: GetSetupContainerDataPropertiesQuery(Container=setup))
# tools on the setup
run("StartMaterialsTool", lambda: StartMaterialsTool(SetupContainer=setup))
run("StartFuseTool", lambda: StartFuseTool(SetupContainer=setup))
run("StartFuseToolInBatch", lambda: StartFuseToolInBatch(SetupContainer=setup, mergeMode=False, FilePath=f("jobs.fus", f("part1.msh", "p1\n") + "\n")))
# solution
run("UpdateSolution", lambda: UpdateSolution(Container=solution))
run("GetSolutionStatus", lambda: GetSolutionStatus(Container=solution).State)
run("GetSolutionContainerDataPropertiesQuery", lambda: GetSolutionContainerDataPropertiesQuery(Container=solution))
run("StartDiagnosticsTool", lambda: StartDiagnosticsTool(SolutionContainer=solution))
run("SetResultsPreferences", lambda: SetResultsPreferences(SolutionContainer=solution, solverRestartMode="NONE", resultKey="<undefined>", restartKey="<undefined>", csvKey="<undefined>"))
# downstream
post = run("GetPolyflowPost", lambda: GetPolyflowPost(Container=solution))
run("GetExternalDataOutput", lambda: GetExternalDataOutput(Container=solution))
run("GetExternalDataSetup", lambda: GetExternalDataSetup(Container=solution))
key = run("AcquireSolutionConnection", lambda: AcquireSolutionConnection(Entity=post))
run("RetrieveSolutionData", lambda: RetrieveSolutionData(Entity=post, ConnectionKey=key))
run("ReleaseSolutionConnection", lambda: ReleaseSolutionConnection(Entity=post, ConnectionKey=key))
run("ResetExternalDataOutput", lambda: ResetExternalDataOutput(Container=solution))
run("RefreshSolution", lambda: RefreshSolution(Container=solution))
run("Exit solution", lambda: Exit(Container=solution))
# duplicate, reset, delete
import clr
clr.AddReference("Melmedex.Framework")
from Melmedex.Core.DataModel.ProjectSystem import DataContainerReference
from System.Collections.Generic import Dictionary
from Melmedex.ProjectSchematic import SystemPropertyDictionary
from System.Collections.Generic import List
def props(d):
    p = SystemPropertyDictionary(); p["UniqueSystemDirectoryName"] = List[str]([d]); return p
run("DuplicateSetupContainer", lambda: DuplicateSetupContainer(Container=setup, Name="SYS 2", UpstreamContainerMap=Dictionary[DataContainerReference, DataContainerReference](), AllSystemProperties=props("SYS-2")))
run("DuplicateSolutionContainer", lambda: DuplicateSolutionContainer(Container=solution, Name="SYS 3", UpstreamContainerMap=Dictionary[DataContainerReference, DataContainerReference](), AllSystemProperties=props("SYS-2")))
run("AboutToResetSolution", lambda: AboutToResetSolution(Container=solution))
run("ResetSolution", lambda: ResetSolution(Container=solution))
run("AboutToResetSetup", lambda: AboutToResetSetup(Container=setup))
run("ResetSetup", lambda: ResetSetup(Container=setup))
# deleting the system runs the cells' deleting commands (DeleteSolution, DeleteSetup) and removes their containers; a setup linked to its solution loses that source
downstream = GetContainerForSystemComponent(System=CreateSystemFromTemplate(TemplateName="POLYFLOW", Name="DOWNSTREAM"), ComponentName="Setup")
AddSourceToComponent(SourceComponent=GetComponentsForContainer(Container=solution)[0], TargetComponent=GetComponentsForContainer(Container=downstream)[0])
run("DeleteSystem", lambda: DeleteSystem(System=system))
print("containers left of the system:", [c for c in (setup, solution) if HostApplication.Current.Project.HasContainer(c)])
print("sources of a setup linked to the deleted solution:", list(GetSourcesForContainer(Container=downstream).Keys))
# a POLYFLOW - Extrusion system is named after its template's abbreviation (PFL-EX), so its setup cell runs polydata
# in extrusion mode
extrusion = CreateSystemFromTemplate(TemplateName="POLYFLOW - Extrusion")
ex, exSolution = [GetContainerForSystemComponent(System=extrusion, ComponentName=c) for c in ["Setup", "Solution"]]
ConvertFluentFile(SetupContainer=ex, FluentFilePath=mesh)
EditSetup(SetupContainer=ex, templateMode=False, ConsoleFilePath=console)
dat = System.IO.Path.Combine(HostApplication.Current.Project.FileManager.ProjectDirectory, "dp0", "PFL-EX", "PFL", "polyflow.dat")
print("extrusion setup:", [l for l in System.IO.File.ReadAllLines(dat) if l.startswith("MODE")])

# the analysis systems: the Polyflow cells with Geometry, Mesh and Results cells of other add-ins (their stand-in)
for name in ["Fluid Flow (POLYFLOW)", "Fluid Flow - Extrusion (POLYFLOW)", "Fluid Flow - Blow Molding (POLYFLOW)"]:
    system = CreateSystemFromTemplate(TemplateName=name)
    setup = GetContainerForSystemComponent(System=system, ComponentName="Setup")
    print(name, "->", system.Name, "setup sources:", list(GetSourcesForContainer(Container=setup).Keys), "setup state:", GetSetupStatus(Container=setup).State)

# a project saved into another folder takes its files along (the cells' files below dp0, the registered files):
# opened from there, the extrusion system's solve finds its setup's data file in the new project folder
saved = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "polyflow_journal_saved_" + System.Guid.NewGuid().ToString("N"), "saved.wbpj")
System.IO.Directory.CreateDirectory(System.IO.Path.GetDirectoryName(saved))
Save(FilePath=saved)
Open(FilePath=saved)
UpdateSolution(Container=exSolution)
work = System.IO.Path.Combine(HostApplication.Current.Project.FileManager.ProjectDirectory, "dp0", "PFL-EX", "PFL")
print("opened from", HostApplication.Current.Project.FileManager.ProjectDirectory, "- extrusion solve:", GetSolutionStatus(Container=exSolution).State,
      [l for l in System.IO.File.ReadAllLines(System.IO.Path.Combine(work, "polyflow.lst")) if l.startswith("data file")])
