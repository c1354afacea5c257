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

        [Fact]
        public void MeshIsConvertedSetupEditedAndSolutionSolved()
        {
            var app = Start();
            string mesh = Path.Combine(app.Project.FileManager.ProjectDirectory, "fluent.msh");
            File.WriteAllText(mesh, "fluent mesh\nnodes 4\n");
            string console = Path.Combine(app.Project.FileManager.ProjectDirectory, "edit.cons");
            File.WriteAllText(console, "\nSTOP\n");
            Program.RunJournal(app, System +
                "ConvertFluentFile(SetupContainer=setup, FluentFilePath='" + mesh + "')\n" +
                "assert EditSetup(SetupContainer=setup, templateMode=False, ConsoleFilePath='" + console + "')\n" +
                "UpdateSetup(Container=setup)\n" +
                "UpdateSolution(Container=solution)\n");
            string work = Path.Combine(app.Project.FileManager.ProjectDirectory, "dp0", "SYS", "PFL");
            Assert.True(File.Exists(Path.Combine(work, "convert.msh")));
            Assert.Contains("BEGIN OPEN", File.ReadAllText(Path.Combine(work, "polyflow.dat")));
            Assert.Contains("Successful end of run", File.ReadAllText(Path.Combine(work, "polyflow.lst")));
        }
    }
}
