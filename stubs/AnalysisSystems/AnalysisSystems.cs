// Stand-in for the add-ins whose systems the TurboSystem add-in creates downstream of its cells, and whose Geometry,
// Mesh and Results cells the Polyflow add-in's analysis systems hold. Each cell is a
// container named after its role (Geometry, Mesh, Setup, Solution, Results) holding one data object with the
// properties the TurboSystem commands set: the geometry keeps the script run on it, the CFX setup the CCL it
// was initialised with, the throughflow setup the operating data it was handed, the results their report
// settings. The "Turbo Mesh" cell of the Turbomachinery Fluid Flow system is the TurboSystem add-in's own.
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Melmedex.Core.Addins;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataSpecs;
using Melmedex.ProjectSchematic;

namespace Melmedex.AnalysisSystems
{
    public class Addin : AddinBase
    {
        /// <summary>The TurboSystem add-in's component template of the Turbo Mesh cell.</summary>
        public const string TurboMeshTemplate = "TSMeshTemplate";
        public const string Key = "AnalysisSystems";

        public override void Load(AddinLoadContext context)
        {
            context.CommandManager.RegisterAllFromAssembly(typeof(Addin).Assembly);
            var templates = context.TemplateRepository;
            templates.AddComponentTemplate("GeometryCell").SetCreatingCommand(typeof(CreateGeometryCellCommand)).SetOutputTypes("Geometry");
            templates.AddComponentTemplate("CFXSetupCell").SetCreatingCommand(typeof(CreateCFXSetupCellCommand));
            templates.AddComponentTemplate("CFXSolutionCell").SetCreatingCommand(typeof(CreateSolutionCellCommand));
            templates.AddComponentTemplate("CFXResultsCell").SetCreatingCommand(typeof(CreateResultsCellCommand));
            templates.AddComponentTemplate("VistaTFSetupCell").SetCreatingCommand(typeof(CreateVistaTFSetupCellCommand)).SetUpdateCommand(typeof(UpdateVistaTFSetupCommand));
            templates.AddSystemTemplate("Geometry").SetComponentTemplateNames("GeometryCell").SetComponentNames("Geometry");
            templates.AddSystemTemplate("TurboFluidFlow").SetComponentTemplateNames(TurboMeshTemplate, "CFXSetupCell", "CFXSolutionCell", "CFXResultsCell")
                .SetComponentNames("Turbo Mesh", "Setup", "Solution", "Results");
            templates.AddSystemTemplate("Vista TF").SetComponentTemplateNames("VistaTFSetupCell", "CFXSolutionCell", "CFXResultsCell")
                .SetComponentNames("Setup", "Solution", "Results");
            templates.AddSystemTemplate("Throughflow").SetComponentTemplateNames("GeometryCell", "VistaTFSetupCell", "CFXSolutionCell", "CFXResultsCell")
                .SetComponentNames("Geometry", "Setup", "Solution", "Results");
            templates.AddComponentTemplate("BladeDesignCell").SetCreatingCommand(typeof(CreateBladeDesignCellCommand));
            templates.AddSystemTemplate("ThroughflowBG").SetComponentTemplateNames("BladeDesignCell", "VistaTFSetupCell", "CFXSolutionCell", "CFXResultsCell")
                .SetComponentNames("Blade Design", "Setup", "Solution", "Results");
            templates.AddComponentTemplate("MeshCell").SetCreatingCommand(typeof(CreateMeshCellCommand));
            templates.AddSystemTemplate("Mesh").SetComponentTemplateNames("MeshCell").SetComponentNames("Mesh");
            // the Geometry, Mesh and Results cells of the Polyflow add-in's analysis systems ("Fluid Flow (POLYFLOW)" ...)
            templates.AddComponentTemplate("GeometryCellTemplate").SetCreatingCommand(typeof(CreateGeometryCellCommand)).SetOutputTypes("Geometry");
            templates.AddComponentTemplate("SimulationMeshingModelCellTemplate").SetCreatingCommand(typeof(CreateMeshCellCommand)).SetOutputTypes("SimulationGeneratedMesh");
            templates.AddComponentTemplate("CFDPostTemplate").SetCreatingCommand(typeof(CreateResultsCellCommand));
            templates.AddComponentTemplate("MatMLSourceCell").SetCreatingCommand(typeof(CreateMatMLSourceCellCommand)).SetOutputTypes("MatML31");
            templates.AddSystemTemplate("MatMLSource").SetComponentTemplateNames("MatMLSourceCell").SetComponentNames("Materials");
        }

        /// <summary>Makes a cell's container under its role's name with its data object of type T.</summary>
        internal static DataContainerReference AddCell<T>(IFullContext context, string role) where T : DataObject, new()
        {
            var container = new DataObjectContainer("Melmedex.AnalysisSystems.Addin:" + typeof(T).Name);
            var reference = context.Project.AddContainer(container, role, Key);
            container.AddDataObject(new T());
            return reference;
        }

        internal static T Get<T>(IQueryContext context, DataContainerReference container) where T : DataObject
        {
            return ((DataObjectContainer)context.Project.GetContainerObject(container, Key)).GetDataObjectsByType<T>().First();
        }
    }

    [DataEntity("GeometryData")]
    public class GeometryData : DataObject
    {
        /// <summary>The scripts run on the geometry, in order, each as its text.</summary>
        [Spec] public List<string> Scripts = new List<string>();
        [Spec] public bool EditorOpen;
    }

    [DataEntity("CFXSetup")]
    public class CFXSetup : DataObject
    {
        [Spec] public string InitCCL;
    }

    [DataEntity("SolutionData")]
    public class SolutionData : DataObject { }

    [DataEntity("ResultsSettings")]
    public class ResultsSettings : DataObject
    {
        [Spec] public bool ClearState;
        [Spec] public int LoadReport;
        [Spec] public bool GenerateReport;
        [Spec] public string ReportName;
        [Spec] public string CustomReportTemplate;
    }

    /// <summary>The throughflow setup: the operating data and gas properties a blade design or turbo setup hands over.</summary>
    [DataEntity("VistaTFSetup")]
    public class VistaTFSetup : DataObject
    {
        [Spec] public object RotationalDirection, RotationalSpeed, FlowOption, FluidOption, RealGasOption, RGas, CriticalPressure, CriticalTemp, CriticalVol,
            Acentric, CpMin, CpMax, CpCoeff, MassFlow, InletPt, InletTt, InletSwirlAngle, CpGas, GammaGas, DynamicViscosity, RhoFluid, RefDiameter;
        /// <summary>The geometry taken from the upstream "VistaGeometry" provider: its .geo text, machine type, blade rows.</summary>
        [Spec] public string GeoData, MachineType, NumBladeRows;
    }

    /// <summary>Updates a Vista TF setup: takes the geometry transfer data (GeoData, MachineType, NumBladeRows) of each
    /// upstream "VistaGeometry" provider through a data connection (acquire, retrieve, release).</summary>
    [Command("UpdateVistaTFSetup")]
    public class UpdateVistaTFSetupCommand : ICommand
    {
        [Parameter] public DataContainerReference Container;

        public void Execute(IFullContext context)
        {
            var setup = Addin.Get<VistaTFSetup>(context, Container);
            List<DataContainerReference> sources;
            if (!Melmedex.ProjectSchematic.Queries.GetSourcesForContainerQuery.InvokeAndWait(context, Container).TryGetValue("VistaGeometry", out sources)) return;
            foreach (var provider in sources.SelectMany(c => context.Project.GetDataReferencesByType(c, "VistaGeometry")))
            {
                var key = new Output<System.Guid>();
                context.InvokeMethodAndWait(provider, "AcquireDataConnection", new ArgumentDictionary { { "DataType", "VistaGeometry" }, { "ConnectionKey", key } });
                var data = new Output<DataReference>();
                context.InvokeMethodAndWait(provider, "RetrieveData", new ArgumentDictionary { { "ConnectionKey", key.Get() }, { "Data", data } });
                context.InvokeMethodAndWait(provider, "ReleaseDataConnection", new ArgumentDictionary { { "ConnectionKey", key.Get() } });
                var transfer = context.Project.GetProperty(data.Get(), "TransferData") as System.Collections.IEnumerable;
                foreach (var row in (transfer ?? new object[0]).OfType<IDictionary<string, string>>())
                {
                    setup.GeoData = row["GeoData"];
                    setup.MachineType = row["MachineType"];
                    setup.NumBladeRows = row["NumBladeRows"];
                }
            }
        }
    }

    [Command("CreateGeometryCell")]
    public class CreateGeometryCellCommand : ICommand
    {
        [Parameter(IsReturnValue = true)] public Output<DataContainerReference> Container;
        public void Execute(IFullContext context) { Container.Set(Addin.AddCell<GeometryData>(context, "Geometry")); }
    }

    /// <summary>The BladeGen cell of a throughflow system: the TurboSystem add-in's geometry cell, named after its role.</summary>
    [Command("CreateBladeDesignCell")]
    public class CreateBladeDesignCellCommand : ICommand
    {
        [Parameter(IsReturnValue = true)] public Output<DataContainerReference> Container;
        public void Execute(IFullContext context)
        {
            var arguments = new ArgumentDictionary { { "Name", "Blade Design" }, { "CreatedContainer", Container } };
            context.InvokeAsync("CreateGeometryContainer", arguments).Wait();
        }
    }

    [DataEntity("MeshData")]
    public class MeshData : DataObject { }

    [Command("CreateMeshCell")]
    public class CreateMeshCellCommand : ICommand
    {
        [Parameter(IsReturnValue = true)] public Output<DataContainerReference> Container;
        public void Execute(IFullContext context) { Container.Set(Addin.AddCell<MeshData>(context, "Mesh")); }
    }

    [Command("CreateCFXSetupCell")]
    public class CreateCFXSetupCellCommand : ICommand
    {
        [Parameter(IsReturnValue = true)] public Output<DataContainerReference> Container;
        public void Execute(IFullContext context) { Container.Set(Addin.AddCell<CFXSetup>(context, "Setup")); }
    }

    [Command("CreateVistaTFSetupCell")]
    public class CreateVistaTFSetupCellCommand : ICommand
    {
        [Parameter(IsReturnValue = true)] public Output<DataContainerReference> Container;
        public void Execute(IFullContext context) { Container.Set(Addin.AddCell<VistaTFSetup>(context, "Setup")); }
    }

    [Command("CreateSolutionCell")]
    public class CreateSolutionCellCommand : ICommand
    {
        [Parameter(IsReturnValue = true)] public Output<DataContainerReference> Container;
        public void Execute(IFullContext context) { Container.Set(Addin.AddCell<SolutionData>(context, "Solution")); }
    }

    [Command("CreateResultsCell")]
    public class CreateResultsCellCommand : ICommand
    {
        [Parameter(IsReturnValue = true)] public Output<DataContainerReference> Container;
        public void Execute(IFullContext context) { Container.Set(Addin.AddCell<ResultsSettings>(context, "Results")); }
    }

    /// <summary>Starts, exits or edits in the geometry editor: the stand-in records whether it is open.</summary>
    public abstract class GeometryEditorCommand : ICommand
    {
        [Parameter] public DataContainerReference GeometryContainer;
        protected abstract bool Opens { get; }
        public virtual void Execute(IFullContext context) { Addin.Get<GeometryData>(context, GeometryContainer).EditorOpen = Opens; }
    }

    [Command("DesignModeler.Start")]
    public class StartGeometryEditorCommand : GeometryEditorCommand
    {
        [Parameter(IsOptional = true)] public bool startInBatchMode;
        [Parameter(IsOptional = true)] public bool suppressUnitBox;
        protected override bool Opens { get { return true; } }
    }

    [Command("DesignModeler.EditGeometry")]
    public class EditGeometryCommand : GeometryEditorCommand
    {
        [Parameter(IsOptional = true)] public bool Interactive;
        protected override bool Opens { get { return true; } }
    }

    [Command("DesignModeler.Exit")]
    public class ExitGeometryEditorCommand : GeometryEditorCommand
    {
        protected override bool Opens { get { return false; } }
    }

    /// <summary>Runs a script on the open geometry: the geometry keeps its text.</summary>
    [Command("DesignModeler.RunScript")]
    public class RunGeometryScriptCommand : GeometryEditorCommand
    {
        [Parameter] public string ScriptFile;
        [Parameter(IsOptional = true)] public bool useAsMacro;
        protected override bool Opens { get { return true; } }

        public override void Execute(IFullContext context)
        {
            var geometry = Addin.Get<GeometryData>(context, GeometryContainer);
            if (!geometry.EditorOpen) throw new CommandFailedException("The geometry editor is not open.");
            geometry.Scripts.Add(File.ReadAllText(ScriptFile));
        }
    }

    /// <summary>Initialises a CFX cell (the setup, or the TurboSystem's mesh, which keeps its own) with CCL.</summary>
    [Command("CFX.SetInitCCL")]
    public class SetInitCCLCommand : ICommand
    {
        [Parameter] public DataContainerReference Container;
        [Parameter] public string Command;

        public void Execute(IFullContext context)
        {
            var setup = ((DataObjectContainer)context.Project.GetContainerObject(Container, Addin.Key)).GetDataObjectsByType<CFXSetup>().FirstOrDefault();
            if (setup != null) setup.InitCCL = Command;
            // the TurboSystem's mesh cell keeps its initialization CCL on its own source object
            else foreach (var data in context.Project.GetAllDataReferences(Container).Select(r => context.Project.Bind(r) as DataObject))
                if (data != null && data.GetSpecMembers().Any(m => m.Name == "InitCCL")) { data.SetProperty("InitCCL", Command); break; }
        }
    }

    /// <summary>The properties of a downstream cell's data object, by name.</summary>
    [Query("GetAnalysisCellProperties")]
    public class GetAnalysisCellPropertiesQuery : IQuery
    {
        [Parameter] public DataContainerReference Container;
        [Parameter(IsReturnValue = true)] public Output<Dictionary<string, object>> Properties;

        public void Execute(IQueryContext context)
        {
            var data = context.Project.GetAllDataReferences(Container).First();
            var dataObject = (DataObject)context.Project.Bind(data);
            Properties.Set(dataObject.GetSpecMembers().ToDictionary(m => m.Name, m => dataObject.GetProperty(m.Name)));
        }
    }
}
