# Polyflow journal: a POLYFLOW system, a Fluent mesh converted into the setup by polydata_core, the
# setup written by polydata in batch, the setup updated, the solution cell's objects and tools.
# Needs the polyflow programs stand-in built (stubs/Programs/polyflow) and AWP_ROOT pointing at its
# bin/Debug/awp folder. The solve runs the polyflow stand-in through the infrastructure's solver task.
import System
system = CreateSystemFromTemplate(TemplateName="POLYFLOW")
setup = GetContainerForSystemComponent(System=system, ComponentName="Setup")
solution = GetContainerForSystemComponent(System=system, ComponentName="Solution")
# the host announces the solution's new source (the setup) to the solution cell
UpdateSolutionSources(Container=solution, SourceContainers=GetSourcesForContainer(Container=solution))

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
UpdateSolution(Container=solution)
print("solution state after solve:", GetSolutionStatus(Container=solution).State)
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
