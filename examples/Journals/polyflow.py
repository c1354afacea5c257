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
ClearTemporaryFiles(Container=setup)
# input parameters read from an .upd file (id, name, value per parameter), then refreshed and deleted
upd = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "polyflow_templates.upd")
System.IO.File.WriteAllText(upd, "ID1\nviscosity\n1.5\nID2\ndensity\n2.0\n")
CreateParameters(SetupContainer=setup, updfilename=upd)
print("parameters:", sorted(GetParameters(Container=setup).Keys))
DeleteParameter(SetupContainer=setup, key="ID2")
RefreshParameters(SetupContainer=setup, updfilename=upd)
DeleteAllParameters(SetupContainer=setup)
print("parameters after delete:", GetParameters(Container=setup).Count)
