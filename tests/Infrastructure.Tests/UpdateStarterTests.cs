/*
 * Tests that a solver task update starter picks the foreground or background solver task from the
 * update option, and that a background run goes through the solver execution controller.
 * StartUpdate builds a host application with one solution container, its solve settings, its
 * expert properties and a working directory under dp0/SYS/Solution. It then starts the update with
 * the root context as the current context. TestSolverTaskCreator hands out each task kind and
 * keeps the one it created, so tests can wait on it. SecInputKeeper copies the controller's input
 * file when the task starts, because the background test checks that the file is gone after the
 * run.
 */
using System.Collections.Generic;
using System.IO;
using System.Threading;
using Melmedex.Addins.Infrastructure.Solving.Data;
using Melmedex.Addins.Infrastructure.Solving.Sandboxing;
using Melmedex.Addins.Infrastructure.Solving.SolverTaskObjects;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Framework;
using Melmedex.JobManager.Data;
using Melmedex.ProjectSchematic;
using Melmedex.ProjectSchematic.Update;
using Xunit;

namespace Infrastructure.Tests
{
    /// <summary>An add-in's creator: a background task started through the solver execution controller.</summary>
    public class TestSolverTaskCreator : SolverTaskCreator
    {
        public TestSolution Solution;
        public string WorkingDirectory;
        /// <summary>
        /// Set by whichever CreateSolverTaskFor method ran, so a test can inspect the task kind the
        /// starter chose or wait on it.
        /// </summary>
        public SolverTask Created;

        public override string SolverTag { get { return "testsolver"; } }
        public override IEnumerable<string> SecPluginNames { get { return new[] { "testsolver" }; } }
        public override IEnumerable<string> SecBootstrapPluginNames { get { return new string[0]; } }
        public override bool BootstrapApplication { get { return false; } }
        public override bool BootstrapArguments { get { return false; } }
        protected internal override bool RequiresPersistedTaskData { get { return false; } }
        protected internal override SandboxMode DefaultSandboxMode { get { return SandboxMode.None; } }
        /// <summary>
        /// Returns null, which goes with RequiresPersistedTaskData being false.
        /// </summary>
        protected internal override PersistedTaskData CreatePersistedTaskData(SolverTask solverTask) { return null; }
        /// <summary>
        /// The start tag points the solver at the working directory StartUpdate created, where
        /// SecInput.txt and result.txt appear.
        /// </summary>
        protected internal override SolverTaskStartTag CreateStartTag(PersistedTaskData persistedTaskData, UpdateOptions updateOptions) { return new SolverTaskStartTag(WorkingDirectory); }
        protected internal override SolverTaskSandboxInformation CreateSandboxInformation(SandboxMode sandboxMode) { return new SolverTaskSandboxInformation(sandboxMode); }
        protected internal override SolverTask CreateSolverTaskForForeground() { return Created = new SolverMultimodeForegroundTask("Foreground", Solution, true); }
        protected internal override SolverTask CreateSolverTaskForBackground() { return Created = new SolverBackgroundTask("Background", Solution, true); }
        protected internal override SolverTask CreateSolverTaskForRsm() { return Created = new SolverRsmTask("Rsm", Solution, true); }
    }

    /// <summary>Keeps the controller's input as it was when the solver was started.</summary>
    public class SecInputKeeper : TestStarter, Melmedex.Addins.Infrastructure.Interfaces.ICanStartSolverBackgroundTask
    {
        public string SecInput;

        /// <summary>
        /// Hides TestStarter's method with new. Because this class lists the interface again, calls
        /// made through ICanStartSolverBackgroundTask reach this method.
        /// </summary>
        public new void AfterStartSolverTask(SolverTask task, SolverTaskStartTag startTag, Melmedex.Addins.Infrastructure.Interfaces.IOwnWorkingDirectory activeWorkingDirectory)
        {
            // Reads the controller's input at start, while the file still exists in the active
            // working directory.
            SecInput = File.ReadAllText(Path.Combine(activeWorkingDirectory.WorkingDirectory, "SecInput.txt"));
        }
    }

    public class UpdateStarterTests
    {
        /// <summary>Starts an update of a new solution container with the given update option and expert properties; the solver writes result.txt.</summary>
        private static UpdateState StartUpdate(JobRunMode updateOption, TestStarter starter, out HostApplication app, out TestSolverTaskCreator creator, string expertProperties = null)
        {
            // The install root holds SEC/SolverExecutionController; the stand-in one is copied beside the host framework.
            if (string.IsNullOrEmpty(System.Environment.GetEnvironmentVariable("AWP_ROOT")))
            {
                // AWP_ROOT is set only when it is unset, to the folder of the host framework
                // assembly, so a value already in the environment takes precedence.
                System.Environment.SetEnvironmentVariable("AWP_ROOT", Path.GetDirectoryName(new System.Uri(typeof(HostApplication).Assembly.CodeBase).LocalPath));
            }
            app = new HostApplication(Path.Combine(Path.GetTempPath(), "infra-tests-" + System.Guid.NewGuid().ToString("N")));
            var container = new DataObjectContainer("Infrastructure.Tests:Solution");
            app.Project.AddContainer(container, "Solution", "TestKey");
            // The update option is the value the tests vary: SeparateProcess gives the background
            // task and Parallel gives the foreground one, as the tests assert.
            var settings = new ComponentSolveSettingsForAddinEntity(ComponentSolveSettingsForAddinEntity.Type, container) { UpdateOption = updateOption };
            var expert = ExpertProperties.NewExpertProperties(container);
            // When no expert properties string is given, the new expert properties object is left
            // as created.
            if (expertProperties != null) expert.ExpertPropertiesString = expertProperties;
            var workingDirectory = Path.Combine(app.Project.FileManager.ProjectDirectory, "dp0", "SYS", "Solution");
            // The working directory must exist before the solver writes result.txt there.
            Directory.CreateDirectory(workingDirectory);
            creator = new TestSolverTaskCreator { Solution = new TestSolution("Solution", container), WorkingDirectory = workingDirectory };
            // The using block makes the root context current only for the start call.
            using (CurrentContext.Use(app.RootContext))
            {
                return new SolverTaskUpdateStarter(creator).StartUpdate(starter, settings, new UpdateOptions());
            }
        }

        [Fact]
        public void BackgroundUpdateRunsTheSolverThroughTheSolverExecutionController()
        {
            HostApplication app;
            TestSolverTaskCreator creator;
            var starter = new SecInputKeeper();
            var state = StartUpdate(JobRunMode.SeparateProcess, starter, out app, out creator);
            // A background start reports Running straight away, and completion is checked
            // afterwards.
            Assert.Equal(UpdateState.StateCode.Running, state.State);
            var task = (SolverBackgroundTask)creator.Created;
            // Polls up to 100 times at 100 ms, about ten seconds in all, then reconnects the task
            // to the root context before the files are checked.
            for (int i = 0; i < 100 && task.IsRunning(); i++) Thread.Sleep(100);
            task.Reconnect(app.RootContext);

            Assert.Equal("solved with 1", File.ReadAllText(Path.Combine(creator.WorkingDirectory, "result.txt")).Trim());
            // SecInput holds quoted key and value pairs separated by tabs. The arguments show that
            // sh was given -c with an echo command, which wrote result.txt in the working
            // directory.
            Assert.Contains("'SolverTag'\t'testsolver'", starter.SecInput);
            Assert.Contains("'Arguments'\t'-c \"echo solved with 1 > result.txt\"'", starter.SecInput);
            // The controller's input file has been removed by the end of the run.
            Assert.False(File.Exists(Path.Combine(creator.WorkingDirectory, "SecInput.txt")));
            Assert.True(creator.Solution.Succeeded);
        }

        [Fact]
        public void ACustomSolverOfTheExpertPropertiesIsPassedToTheSolverExecutionController()
        {
            HostApplication app;
            TestSolverTaskCreator creator;
            var starter = new SecInputKeeper();
            // The expert properties string sets input:CustomApplication, which must reach the
            // controller input as CustomApplication together with a BackupApplication entry.
            StartUpdate(JobRunMode.SeparateProcess, starter, out app, out creator, "input:CustomApplication=/bin/sh");
            var task = (SolverBackgroundTask)creator.Created;
            for (int i = 0; i < 100 && task.IsRunning(); i++) Thread.Sleep(100);
            task.Reconnect(app.RootContext);

            Assert.Contains("'CustomApplication'\t'/bin/sh'", starter.SecInput);
            Assert.Contains("'BackupApplication'", starter.SecInput);
            Assert.True(creator.Solution.Succeeded);
        }

        [Fact]
        public void ParallelUpdateRunsTheSolverInTheForeground()
        {
            HostApplication app;
            TestSolverTaskCreator creator;
            var state = StartUpdate(JobRunMode.Parallel, new TestStarter(), out app, out creator);

            // Parallel gives the foreground multimode task, which finishes inside StartUpdate. The
            // state is therefore already Completed and the test does not wait.
            Assert.IsType<SolverMultimodeForegroundTask>(creator.Created);
            Assert.Equal(UpdateState.StateCode.Completed, state.State);
            Assert.Equal("solved with 1", File.ReadAllText(Path.Combine(creator.WorkingDirectory, "result.txt")).Trim());
            Assert.True(creator.Solution.Succeeded);
        }
    }
}
