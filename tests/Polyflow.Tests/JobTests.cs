using System;
using System.IO;
using Melmedex.Framework;
using Melmedex.Host;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Polyflow.Tests
{
    /// <summary>The add-in loaded as the host loads it, run from journals, the external programs being the stand-ins.</summary>
    public class JobTests
    {
        static readonly string Root = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../.."));

        static HostApplication Start()
        {
            Environment.SetEnvironmentVariable("AWP_ROOT", Path.Combine(Root, "stubs/Programs/polyflow/bin/Debug/awp"));
            var app = new HostApplication(Path.Combine(Path.GetTempPath(), "polyflow-jobs-" + Guid.NewGuid().ToString("N")));
            Program.LoadAddins(app, typeof(Melmedex.Polyflow.Addin).Assembly);
            return app;
        }

        const string System = "system = CreateSystemFromTemplate(TemplateName='POLYFLOW')\n" +
                              "setup = GetContainerForSystemComponent(System=system, ComponentName='Setup')\n" +
                              "solution = GetContainerForSystemComponent(System=system, ComponentName='Solution')\n" +
                              "UpdateSolutionSources(Container=solution, SourceContainers=GetSourcesForContainer(Container=solution))\n";

        static string Setup(HostApplication app)
        {
            string mesh = Path.Combine(app.Project.FileManager.ProjectDirectory, "fluent.msh");
            File.WriteAllText(mesh, "fluent mesh\nnodes 4\n");
            string console = Path.Combine(app.Project.FileManager.ProjectDirectory, "edit.cons");
            File.WriteAllText(console, "\nSTOP\n");
            return System +
                "ConvertFluentFile(SetupContainer=setup, FluentFilePath='" + mesh + "')\n" +
                "assert EditSetup(SetupContainer=setup, templateMode=False, ConsoleFilePath='" + console + "')\n" +
                "UpdateSetup(Container=setup)\n";
        }

        static string WorkingDirectory(HostApplication app, string system)
        {
            return Path.Combine(app.Project.FileManager.ProjectDirectory, "dp0", system, "PFL");
        }

        [Fact]
        public void SetupCellConvertsTheMeshAndWritesTheSetupWithPolydata()
        {
            var app = Start();
            Program.RunJournal(app, Setup(app) + "assert str(GetSetupStatus(Container=setup).State) == 'COMPONENTUPTODATE'\n");
            string work = WorkingDirectory(app, "SYS");
            Assert.Contains("SOURCE fluent", File.ReadAllText(Path.Combine(work, "convert.msh")));
            Assert.Contains("MESH convert.msh", File.ReadAllText(Path.Combine(work, "polyflow.dat")));
            Assert.True(File.Exists(Path.Combine(work, "config_polydata.p3rc")));
        }

        [Fact]
        public void SolutionIsSolvedThroughTheSolverTaskAndItsResultsRegistered()
        {
            var app = Start();
            Program.RunJournal(app, Setup(app) + "UpdateSolution(Container=solution)\n");
            string work = WorkingDirectory(app, "SYS");
            Assert.Contains("-ID polyflow.dat -OUT polyflow.lst", File.ReadAllText(Path.Combine(work, "polyflow.lst")));
            Assert.True(File.Exists(Path.Combine(work, "Outputs", "cfx.res")));
            var post = app.Project.GetContainersByType("Melmedex.Polyflow.Addin:PolyflowSolution")[0];
            var generated = (System.Collections.Generic.Dictionary<string, Melmedex.Core.DataModel.DataReference>)
                app.Project.GetProperty(app.Project.GetDataReferencesByType(post, "PolyflowSolutionType")[0], "GeneratedFiles");
            Assert.Contains("last result[formatted]", generated.Keys);
            Assert.True(File.Exists(Path.Combine(work, "polyflow.p_res")));
        }

        [Fact]
        public void SolutionCellGivesItsObjectsAndStartsItsTools()
        {
            var app = Start();
            Program.RunJournal(app, Setup(app) +
                "assert GetPolyflowSolution(Container=solution) is not None\n" +
                "assert GetPolyflowPost(Container=solution) is not None\n" +
                "assert GetExternalDataOutput(Container=solution) is not None\n" +
                "StartStatisticsTool(SolutionContainer=solution)\n" +
                "StartCurveTool(SolutionContainer=solution)\n" +
                "StartDiagnosticsTool(SolutionContainer=solution)\n" +
                "ResetSolution(Container=solution)\n");
            Assert.True(File.Exists(Path.Combine(WorkingDirectory(app, "SYS"), "config_polyflow.p3rc")));
        }
    }
}
