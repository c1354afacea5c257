// Stand-in for a solver add-in using the ROM add-in. Its system "RomSolver" has one component whose container
// holds a ROM setup (a 2x1x1 block of two hexahedra; result "Temperature" with component "T" on the nodes) and
// two parameters: input P1 "Length" and output P2 "MaxTemperature". Solving a design point gives
// T(node) = 300 K + P1[m] * 1000 * x[m], and P2 = max T; the mesh and snapshot go where the ROM add-in asks.
// An older project names the setup's units as the solver does (metre, kelvin): a migration handler converts them when opened.
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Melmedex.Core.Addins;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.FileManagement.Commands;
using Melmedex.Core.Units;
using Melmedex.ParameterManager.Data;
using Melmedex.ParameterManager.Queries;
using Melmedex.Rom;
using Melmedex.Rom.Commands;
using Melmedex.Rom.Data;
using Melmedex.Rom.DataObjects;
using Melmedex.Rom.Queries;
using Melmedex.Rom.Interop.Mesh;
using Melmedex.Rom.Interop.Snapshot;

namespace Melmedex.RomSolver
{
    public class Addin : AddinBase
    {
        public const string Solver = "StandInSolver";
        public const string ContainerType = "Melmedex.RomSolver.Addin:Setup";

        public override void Load(AddinLoadContext context)
        {
            context.CommandManager.RegisterAllFromAssembly(typeof(Addin).Assembly);
            context.TemplateRepository.AddComponentTemplate("RomSolverSetup").SetCreatingCommand(typeof(CreateRomSolverContainerCommand));
            context.TemplateRepository.AddSystemTemplate("RomSolver").SetComponentTemplateNames("RomSolverSetup").SetComponentNames("Setup");
            Templates.SetGetSolverFilesQuery(Solver, typeof(GetRomSolverFilesQuery));
            Templates.SetGetParametersSolverIdsQuery(Solver, typeof(GetRomSolverParameterIdsQuery));
            // an older project holds the setup's units by the solver's own names
            Templates.SetUnitConversionMethod(Solver, unit => SolverUnitNames.ContainsKey(unit) ? SolverUnitNames[unit] : unit);
            context.MigrationManager.RegisterMigrationHandler(new Melmedex.Rom.Migration.ConvertSolverUnitMigrationHandler("RomSolverUnits", Solver, new[] { ContainerType }));
        }

        /// <summary>The solver's own unit names and the names the ROM add-in knows them by.</summary>
        private static readonly Dictionary<string, string> SolverUnitNames = new Dictionary<string, string> { { "metre", "m" }, { "kelvin", "K" } };

        /// <summary>Node coordinates of the block, 1-based ids, x fastest.</summary>
        public static readonly double[][] Nodes = Enumerable.Range(0, 12).Select(i => new double[] { i % 3, (i / 3) % 2, i / 6 }).ToArray();

        /// <summary>The container of a registered system's ROM setup.</summary>
        public static DataContainerReference GetContainer(IQueryContext context, string solverSystemId)
        {
            return GetSolverSetupInvoker.InvokeAndWait(context, solverSystemId).Container;
        }

        public static SetupDataObject GetSetup(IQueryContext context, DataContainerReference container)
        {
            return ((DataObjectContainer)context.Project.GetContainerObject(container, container.Name)).GetDataObjectsByType<SetupDataObject>().First();
        }
    }

    [Command("CreateRomSolverContainer")]
    public class CreateRomSolverContainerCommand : ICommand
    {
        [Parameter(IsOptional = true)] public string Name;
        [Parameter(IsReturnValue = true)] public Output<DataContainerReference> Container;

        public void Execute(IFullContext context)
        {
            var container = new DataObjectContainer(Addin.ContainerType);
            var reference = context.Project.AddContainer(container, Name ?? "RomSolver", null);
            var setup = new SetupDataObject("Setup", container, Addin.Solver);
            var region = new Region("block", "Block");
            region.Supports.Add(new Support("nodes", 12, Rom.Data.SupportEntityType.Node));
            setup.Setup.Regions.Add(region);
            var result = new Result("temperature", ResultType.Field, "Temperature") { QuantityName = "Temperature", Unit = "K" };
            result.Components.Add(new Component("T", "T"));
            result.SupportIds.Add("nodes");
            setup.Setup.Results.Add(result);
            setup.Setup.MeshUnit = "m";
            setup.Setup.NodeCount = 12;
            setup.Setup.NodeDimension = 3;
            setup.Setup.StdElementCount = 2;
            setup.Setup.StdElementConnectivityTableSize = 16;

            var parameters = ParameterEntity.Parameters(context.Project);
            var dp = context.Project.Bind<DesignPointEntity>(GetBaseDesignPointQuery.InvokeAndWait(context));
            var length = new ParameterEntity(null, parameters) { DisplayText = "Length", Usage = ParameterUsage.Input, OwnerContainer = reference };
            var maxTemperature = new ParameterEntity(null, parameters) { DisplayText = "MaxTemperature", Usage = ParameterUsage.Output, OwnerContainer = reference };
            dp.Values[length.Name] = "100 [mm]";
            Container.Set(reference);
        }
    }

    /// <summary>The ROM setup of a system's container.</summary>
    [Query("GetRomSolverSetup")]
    public class GetRomSolverSetupQuery : IQuery
    {
        [Parameter] public DataContainerReference Container;
        [Parameter(IsReturnValue = true)] public Output<DataReference> Setup;

        public void Execute(IQueryContext context) { Setup.Set(Addin.GetSetup(context, Container).GetDataReference()); }
    }

    /// <summary>Solves a design point of a system registered with ROM: sets the output, and answers the ROM add-in's mesh and snapshot requests.</summary>
    [Command("RunRomSolver")]
    public class RunRomSolverCommand : ICommand
    {
        [Parameter] public string SolverSystemId;
        [Parameter] public DataReference DesignPoint;

        public void Execute(IFullContext context)
        {
            var length = context.Project.Bind<ParameterEntity>(GetParameterQuery.InvokeAndWait(context, "Length"));
            double lengthSI = new Quantity(context.Project.Bind<DesignPointEntity>(DesignPoint).Values[length.Name]).GetConvertedValue("m");
            var temperatures = Addin.Nodes.Select(n => 300.0 + lengthSI * 1000.0 * n[0]).ToList();
            var output = GetParameterQuery.InvokeAndWait(context, "MaxTemperature");
            Melmedex.ParameterManager.Commands.SetParametersInDesignPointCommand.InvokeAndWait(context, DesignPoint,
                new Dictionary<DataReference, string> { { output, new Quantity(temperatures.Max(), "K").ToString() } });

            var input = Path.Combine(context.Project.FileManager.ProjectDirectory, SolverSystemId, "solver.inp");
            Directory.CreateDirectory(Path.GetDirectoryName(input));
            File.WriteAllText(input, "Length " + lengthSI + "\n");
            RegisterFileCommand.InvokeAndWait(context, input, Addin.GetContainer(context, SolverSystemId), null);

            var meshRequest = GetMeshProductionRequestInvoker.InvokeAndWait(context, SolverSystemId);
            if (meshRequest != null)
            {
                var mesh = new RomMesh { Unit = "m" };
                for (int i = 0; i < 12; i++) mesh.Nodes[i + 1] = Addin.Nodes[i];
                mesh.Elements[1] = new[] { 1, 2, 5, 4, 7, 8, 11, 10 };
                mesh.Elements[2] = new[] { 2, 3, 6, 5, 8, 9, 12, 11 };
                mesh.Supports.Add(new MeshSupport { SolverId = "nodes", Type = Rom.Interop.Configuration.SupportEntityType.Node, EntityIds = Enumerable.Range(1, 12).ToList() });
                mesh.Save(meshRequest.GetOutputFileFullPath(context));
                SignalMeshRequestFulfilledInvoker.InvokeAndWait(context, meshRequest);
            }
            var snapshotRequest = GetSnapshotProductionRequestInvoker.InvokeAndWait(context, SolverSystemId, DesignPoint);
            if (snapshotRequest != null)
            {
                var snapshot = new Snapshot();
                var data = snapshot.AddComponentData("T", "nodes");
                for (int i = 0; i < 12; i++) data.AddValue((uint)(i + 1), temperatures[i]);
                snapshot.Configuration.SupportCfgs[0].EntityCount = 12;
                snapshot.Configuration.SupportCfgs[0].EntitiesType = Rom.Interop.Configuration.SupportEntityType.Node;
                snapshot.Save(snapshotRequest.GetOutputFileFullPath(context));
                SignalSnapshotRequestFulfilledInvoker.InvokeAndWait(context, snapshotRequest);
            }
        }
    }

    /// <summary>
    /// Stands in for the ROM builder: makes a ROM project from a producing system's snapshot cache (the parametric
    /// space spans the inputs' cached values, in SI; each cached snapshot is a sample), saves it in the system's
    /// production folder and registers it.
    /// </summary>
    [Command("BuildRomProject")]
    public class BuildRomProjectCommand : ICommand
    {
        [Parameter] public string SolverSystemId;
        [Parameter(IsReturnValue = true)] public Output<DataReference> ProjectFile;

        public void Execute(IFullContext context)
        {
            var directory = GetSystemProductionDirectoryInvoker.InvokeAndWait(context, SolverSystemId);
            var cache = new SnapshotCache();
            cache.Resume((string)context.Project.GetProperty(GetSnapshotCacheFileInvoker.InvokeAndWait(context, SolverSystemId), "Location"));
            var project = new Melmedex.Rom.Interop.Project.Project();
            foreach (var id in cache.Entries.SelectMany(e => e.InputPoint.Values.Keys).Distinct())
            {
                var values = cache.Entries.Select(e => e.InputPoint.GetValue(id)).ToList();
                var parameter = DataReference.Parse(id);
                var unit = new Quantity(context.Project.Bind<DesignPointEntity>(GetBaseDesignPointQuery.InvokeAndWait(context)).Values[parameter.Name]).Unit;
                project.Configuration.ParametricSpaceCfg.Add(new Melmedex.Rom.Interop.Configuration.ParameterCfg
                {
                    SolverId = context.Project.Bind<ParameterEntity>(parameter).DisplayText, WorkbenchId = id, MinValue = values.Min(), MaxValue = values.Max(),
                    DefaultValue = (values.Min() + values.Max()) / 2, Unit = UnitsManager.ToComputationalUnitForUnitSystem(unit, "SI", true),
                });
            }
            foreach (var entry in cache.Entries)
            {
                var sample = new Melmedex.Rom.Interop.Project.ProjectSample();
                sample.Snapshot.Resume(Path.Combine(directory, entry.SnapshotFile));
                foreach (var value in entry.InputPoint.Values) sample.Point[value.Key] = value.Value;
                project.Samples.Add(sample);
            }
            var path = Path.Combine(directory, "model." + Melmedex.Rom.Interop.Common.Constants.ProjectFileExtension);
            project.Save(path);
            ProjectFile.Set(RegisterFileCommand.InvokeAndWait(context, path));
        }
    }

    /// <summary>The solver files a ROM archive carries: the files registered with the system's container.</summary>
    [Query("GetRomSolverFiles")]
    public class GetRomSolverFilesQuery : GetSolverFilesForRomExportQueryBase
    {
        public override void DoExecute(IQueryContext context)
        {
            var files = Melmedex.Core.FileManagement.Queries.GetFilesForContainerQuery.InvokeAndWait(context, Addin.GetContainer(context, SolverSystemId))
                .Where(f => context.Project.Bind<Melmedex.Core.FileManagement.FileReference>(f).FileName.StartsWith("solver"));
            FileReferences.Set(new DataReferenceSet(files));
        }
    }

    /// <summary>The ids the ROM project knows the system's parameters by: their display texts.</summary>
    [Query("GetRomSolverParameterIds")]
    public class GetRomSolverParameterIdsQuery : GetParametersSolverIdsQueryBase
    {
        public override void DoExecute(IQueryContext context)
        {
            ParametersSolverIds.Set(GetAllParametersForContainerQuery.InvokeAndWait(context, Addin.GetContainer(context, SolverSystemId))
                .ToDictionary(p => p, p => context.Project.Bind<ParameterEntity>(p).DisplayText));
        }
    }
}
