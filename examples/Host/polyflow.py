# Polyflow journal: a POLYFLOW system, a Fluent mesh converted into the setup, the setup edited in
# the polydata stand-in, the solution solved by the polyflow stand-in, then the tools and status.
# Needs the polyflow programs stand-in built (stubs/Programs/polyflow) and the install-root variable
# the host configuration names (AWP_ROOT) pointing at its bin/Debug/awp folder.
import os
system = CreateSystemFromTemplate(TemplateName="POLYFLOW")
setup = GetContainerForSystemComponent(System=system, ComponentName="Setup")
solution = GetContainerForSystemComponent(System=system, ComponentName="Solution")

mesh = os.path.join(os.environ.get("TMPDIR", "/tmp"), "polyflow_fluent.msh")
with open(mesh, "w") as f:
    f.write("fluent mesh\nnodes 4\n")
ConvertFluentFile(SetupContainer=setup, FluentFilePath=mesh)
print("setup state after mesh:", GetSetupStatus(Container=setup).State)

EditSetup(SetupContainer=setup)
UpdateSetup(Container=setup)
print("setup state after edit:", GetSetupStatus(Container=setup).State)

UpdateSolution(Container=solution)
print("solution state after solve:", GetSolutionStatus(Container=solution).State)
print("solution entity:", GetPolyflowSolution(Container=solution))

StartListingViewer(SolutionContainer=solution, ListingFilePath="")
StartCFDPost(SolutionContainer=solution)
ClearTemporaryFiles(SetupContainer=setup)
print("parameters:", GetParameters(Container=setup))
