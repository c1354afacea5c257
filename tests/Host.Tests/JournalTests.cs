/*
 * Tests the host's journal runner with a one-template add-in defined in this same assembly. Start
 * builds a host application in a fresh temporary directory and loads this assembly's add-ins, so
 * TestAddin.Load registers CreateTestCell and the TestSystem template. The journal then creates a
 * system from that template and looks up its component container, which CreateTestCell made. The
 * failing cases check that each error message names the unknown command or the missing argument.
 */
using System;
using System.IO;
using Melmedex.Core.Addins;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Framework;
using Melmedex.Host;
using Xunit;

namespace Host.Tests
{
    /// <summary>A minimal add-in: one component template whose creating command makes a container.</summary>
    public class TestAddin : AddinBase
    {
        public override void Load(AddinLoadContext context)
        {
            // Registers CreateTestCell, the command that the component template names on the next
            // line.
            context.CommandManager.RegisterAllFromExecutingAssembly();
            context.TemplateRepository.AddComponentTemplate("TestCell").SetCreatingCommand(typeof(CreateTestCell));
            // The system template has a single component, named Test, that is built from the
            // TestCell template.
            context.TemplateRepository.AddSystemTemplate("TestSystem").SetComponentTemplateNames("TestCell").SetComponentNames("Test");
        }
    }

    [Command("CreateTestCell")]
    public class CreateTestCell : ICommand
    {
        [Parameter] public string Name;
        [Parameter(IsReturnValue = true)] public Output<DataContainerReference> CreatedContainer;

        public void Execute(IFullContext context)
        {
            // The container type string is the one the first test queries by, and the new
            // container's reference is the command's return value.
            CreatedContainer.Set(context.Project.AddContainer(new DataObjectContainer("Host.Tests.TestAddin:Test"), Name, "TestKey"));
        }
    }

    public class JournalTests
    {
        private static HostApplication Start()
        {
            // A GUID-named directory for each call keeps each test's project files apart.
            var app = new HostApplication(Path.Combine(Path.GetTempPath(), "host-tests-" + Guid.NewGuid().ToString("N")));
            Program.LoadAddins(app, typeof(TestAddin).Assembly);
            return app;
        }

        [Fact]
        public void JournalCreatesASystemAndFindsItsComponentContainer()
        {
            var app = Start();
            Program.RunJournal(app, "system = CreateSystemFromTemplate(TemplateName='TestSystem')\n" +
                                    "container = GetContainerForSystemComponent(System=system, ComponentName='Test')\n");
            var container = Assert.Single(app.Project.GetContainersByType("Host.Tests.TestAddin:Test"));
            // Assert.Single fails unless exactly one container of the test type exists after both
            // journal lines have run.
            Assert.Equal("SYS", container.Name);
        }

        [Fact]
        public void JournalFailsNamingAnUnknownCommandOrAMissingArgument()
        {
            var app = Start();
            // Each failing journal must throw, and its message must name the offending command or
            // the argument that was left out.
            Assert.Contains("NoSuchCommand", Assert.ThrowsAny<Exception>(() => Program.RunJournal(app, "NoSuchCommand(X=1)")).Message);
            Assert.Contains("TemplateName", Assert.ThrowsAny<Exception>(() => Program.RunJournal(app, "CreateSystemFromTemplate()")).Message);
        }
    }
}
