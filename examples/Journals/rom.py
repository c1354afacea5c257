# ROM journal: a stand-in solver system registered with the ROM add-in produces snapshots for two design points,
# its ROM archive is exported, imported into a second system and evaluated; file summaries are printed.
import clr
clr.AddReference("Melmedex.Framework")
import System
from System.IO import Path, File
from Melmedex.Core.DataModel import DataReferenceSet
system = CreateSystemFromTemplate(TemplateName="RomSolver")
container = GetContainerForSystemComponent(System=system, ComponentName="Setup")
RegisterSolverSystem(Setup=GetRomSolverSetup(Container=container))
sid = system.Name
print("registered:", list(GetRegisteredSolverSystems()), "setup:", GetSolverSetup(SolverSystemId=sid))
print("production directory:", GetSystemProductionDirectory(SolverSystemId=sid))

SwitchSolverSystemToProductionMode(SolverSystemId=sid)
dp0 = GetBaseDesignPoint()
dp1 = CreateDesignPoint(Name="DP1")
SetParametersInDesignPoint(DesignPoint=dp1, Values={GetParameter(Name="Length"): "150 [mm]"})
for dp in [dp0, dp1]:
    RunRomSolver(SolverSystemId=sid, DesignPoint=dp)
    print(dp.Name, "snapshot:", PullSnapshotForDesignPoint(SolverSystemId=sid, DesignPoint=dp))
print("producing:", list(GetProducingSolverSystems()), "snapshot files:", len(GetSnapshotFiles(SolverSystemId=sid)))
print("cache:", GetSnapshotCacheFile(SolverSystemId=sid))
ProcessSolverMesh(SolverSystemId=sid)
mesh = GetMeshFile(SolverSystemId=sid)
print("processed mesh:", mesh)
print("mesh summary:", GetFileSummaryJson(FilePath=GetEntityProperty(Entity=mesh, PropertyName="Location")).replace("\n", " ")[:160])

directory = GetSystemProductionDirectory(SolverSystemId=sid)
learning = Path.Combine(directory, "learning")
ExportTBLearningData(DestinationFolder=learning)
print("learning data:", [Path.GetFileName(f) for f in System.IO.Directory.GetFiles(Path.Combine(learning, sid + "-Temperature"))])
print("HTML summary of the mesh:", len(GetFileSummaryHTML(FilePath=Path.Combine(directory, "mesh.rommsh"))), "characters")
archive = Path.Combine(directory, "model.romzip")
romProject = BuildRomProject(SolverSystemId=sid)
ExportRomArchive(SolverSystemId=sid, RomFiles=DataReferenceSet([romProject]), ArchivePath=archive, IncludeApiBinaries=True)
print("archive written:", File.Exists(archive))

# A second system consumes the archive: its ROM project evaluates the design points in the sampled domain.
consumer = CreateSystemFromTemplate(TemplateName="RomSolver")
RegisterSolverSystem(Setup=GetRomSolverSetup(Container=GetContainerForSystemComponent(System=consumer, ComponentName="Setup")))
print("solver files:", list(ImportRomArchive(SolverSystemId=consumer.Name, ArchivePath=archive)))
SwitchSolverSystemToConsumptionMode(SolverSystemId=consumer.Name)
print("consuming:", list(GetConsumingSolverSystems()))
print("the producer's Length in DP1 after the switch:", GetParameterValueForDesignPoint(DesignPoint=dp1, Parameter=GetParameter(Name="Length")))
SetParametersInDesignPoint(DesignPoint=dp0, Values={GetParameter(Name="Length"): "125 [mm]"})
snapshot = CreateEvaluationSnapshot(SolverSystemId=consumer.Name, DesignPoint=dp0)
clr.AddReference("Melmedex.Rom.Interop")
from Melmedex.Rom.Interop.Snapshot import Snapshot
evaluated = Snapshot()
evaluated.Resume(snapshot)
print("evaluated T at x = 0, 1, 2 for 125 mm:", list(evaluated.GetComponentData("T", "nodes").Values)[:3])

# the host's design point events: updating DP1 caches it for the producer; setting the producer's input parameter
# itself (a non-parametric change) outdates its data
UpdateDesignPoint(DesignPoint=dp1)
SetParameter(Parameter=GetParameter(Name="Length"), Expression="110 [mm]")
print("outdated after a non-parametric change:", list(GetSolverSystemsWithOutdatedData()))

# An older project names the setup's units as the solver does (its result in kelvin); opened, the solver
# add-in's migration converts them to the names the ROM add-in knows.
older = Path.Combine(directory, "older.wbpj")
Save(FilePath=older)
File.WriteAllText(older, File.ReadAllText(older).Replace("RomSolverUnits", "").Replace('"Unit": "K"', '"Unit": "kelvin"'))
Open(FilePath=older)
print("unit of the setup's result after opening:", GetEntityProperty(Entity=GetSolverSetup(SolverSystemId=sid), PropertyName="Setup").Results[0].Unit)

# deleting the producing system (the host's command) unregisters it
DeleteSystem(System=system)
print("registered after deleting the producer:", list(GetRegisteredSolverSystems()))

# The objects of a project that Open replaces are shut down (they drop their subscriptions): a producing system
# deleted after two Save and Open cycles has its removal published once, by the opened project's handler alone.
from Melmedex.Framework import HostApplication
from Melmedex.Core.Events import IEventObserver
class Removals(IEventObserver):
    names = []
    def Receive(self, e): Removals.names.append(e.Name)
HostApplication.Current.EventManager.SubscribeTopic(Removals(), "ROM")
producer = CreateSystemFromTemplate(TemplateName="RomSolver", Name="PRODUCER")
RegisterSolverSystem(Setup=GetRomSolverSetup(Container=GetContainerForSystemComponent(System=producer, ComponentName="Setup")))
SwitchSolverSystemToProductionMode(SolverSystemId=producer.Name)
for cycle in range(2):
    Save(FilePath=older)
    Open(FilePath=older)
DeleteSystem(System=producer)
print("ProducingSolverSystemRemoved published after two Save+Open cycles:", Removals.names.count("ProducingSolverSystemRemoved"), "time(s)")
