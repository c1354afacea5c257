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
print("parameters:", GetParameters(Container=setup))
