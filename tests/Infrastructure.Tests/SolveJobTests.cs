/*
 * Runs the solver-task code end to end, with small shell commands as solvers. Test doubles
 * implement the add-in callbacks: a solvable object, several start objects, an external-file-map
 * keeper and a status transaction. The tests drive them through SEC process wrapping, a blocking
 * remote-manager job, sandboxed and plain background solves, a failing solve and the status-query
 * overseer. Each solve test builds its own host application in a unique temp folder and registers
 * a container holding a solve-settings entity. It then starts a task against a working directory
 * under the project's dp0/SYS/Solution folder. Background tests poll IsRunning before calling
 * Reconnect, and they assert on the results only after that call.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Threading;
using Melmedex.Addins.Infrastructure.Interfaces;
using Melmedex.Addins.Infrastructure.Providers.Objects.Interfaces;
using Melmedex.Addins.Infrastructure.Solving.Data;
using Melmedex.Addins.Infrastructure.Solving.Interfaces;
using Melmedex.Addins.Infrastructure.Solving.Queries.Helpers;
using Melmedex.Addins.Infrastructure.Solving.Sandboxing;
using Melmedex.Addins.Infrastructure.Solving.Sec;
using Melmedex.Addins.Infrastructure.Solving.Sandboxing.TaskFiles;
using Melmedex.Addins.Infrastructure.Solving.SolverTaskObjects;
using Melmedex.Addins.Infrastructure.Solving.TaskDefinitions;
using Melmedex.Addins.Infrastructure.Solving.Updating;
using Melmedex.Addins.Infrastructure.Solving.Xml;
using Melmedex.Rsm.Client.CommandsXml;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Framework;
using Melmedex.JobManager.Data;
using Melmedex.ProjectSchematic;
using Xunit;

namespace Infrastructure.Tests
{
    /// <summary>The add-in's object that is solved: it is told when the solve is over.</summary>
    public class TestSolution : DataObject, ISolvableDataObject
    {
        public TestSolution(string name, DataObjectContainer container) : base(name, container) { }
        /// <summary>
        /// Only OnSuccessfulUpdate sets this, so a true value shows the task reached its success
        /// callback. The abort, interrupt and abandon callbacks leave it false.
        /// </summary>
        public bool Succeeded { get; private set; }
        /// <summary>
        /// Always answers that reconnection is possible, so a background task started from this
        /// object can always be reconnected by the tests.
        /// </summary>
        public ReconnectResults OnTaskReconnect(SolverTask task, CommandCancellationStatus interruptStatus) { return new ReconnectResults(true); }
        public void OnTaskAbandoned(IFullContext context, SolverTask task) { }
        public void OnTaskAborted(IProtectedContext context, SolverTask task, IOwnWorkingDirectory activeWorkingDirectory) { }
        public void OnTaskInterrupted(IProtectedContext context, SolverTask task, IOwnWorkingDirectory activeWorkingDirectory) { }
        public void OnTaskProgress(EventArgs eventArgs, SolverTask task) { }
        public void OnSuccessfulUpdate(SolverTask task, CommandCancellationStatus interruptStatus) { Succeeded = true; }
        public void ThrowCannotReconnectException() { throw new InvalidOperationException("cannot reconnect"); }
        public void ThrowApplicationBusyException() { throw new ApplicationBusyException("busy"); }
        /// <summary>
        /// Answers false for every exit code, so this object never asks for a nonzero exit to be
        /// ignored.
        /// </summary>
        public bool ShouldIgnoreNonzeroExitCode(SolverErrorProviderShouldIgnoreData data) { return false; }
        /// <summary>
        /// The exit code goes into the message; for example, exit code 3 gives "solver failed with
        /// 3".
        /// </summary>
        public void ThrowDescriptiveErrorForExitCode(int exitCode) { throw new UserReadableFailureException("solver failed with " + exitCode); }
    }

    /// <summary>The add-in's start object: the solver is a shell command writing its result file.</summary>
    public class TestStarter : ICanStartSolverBackgroundTask
    {
        public void BeforeStartSolverTask(SolverTask task, SolverTaskStartTag startTag) { }
        /// <summary>
        /// Passes no input or output file lists, unlike SandboxedStarter, so this solver works
        /// directly on whatever is in the working directory.
        /// </summary>
        public TaskDefinitionBase CreateTaskDefinition(SolverTask task, SolverTaskStartTag startTag, SandboxMode sandboxModeToBeUsed) { return new SimpleTaskDefinition(task); }
        public void AfterStartSolverTask(SolverTask task, SolverTaskStartTag startTag, IOwnWorkingDirectory activeWorkingDirectory) { }
        /// <summary>
        /// Supplies no settings entity of its own. The next method answers true, and the tests add
        /// a ComponentSolveSettingsForAddinEntity to the task's container before starting.
        /// </summary>
        public ComponentSolveSettingsEntity GetComponentSolveSettingsEntity(SolverTask task, SolverTaskStartTag startTag) { return null; }
        public bool AutoGetComponentSolveSettingsFromTaskContainer(SolverTask task, SolverTaskStartTag startTag) { return true; }
        public ProcessStartInfo CreateProcessStartInfo(SolverTask task, SolverTaskStartTag startTag, ISolutionSettingsEntityProvider solutionSettings)
        {
            // result.txt is a relative path, so it lands in the process's working directory. With
            // NumberOfProcesses = 2 the file holds "solved with 2", which the background test
            // reads back.
            return new ProcessStartInfo("/bin/sh", "-c \"echo solved with " + solutionSettings.NumberOfProcesses + " > result.txt\"");
        }
    }

    /// <summary>A start object whose solver reads an external input copied into the sandbox and writes its result there.</summary>
    public class SandboxedStarter : TestStarter, ICanStartSolverBackgroundTask
    {
        /// <summary>
        /// Absolute path of a file outside the working directory, set through an object initializer
        /// before Start is called.
        /// </summary>
        public string ExternalInput;

        /// <summary>
        /// Declared with new, and the class lists ICanStartSolverBackgroundTask again. Under C#
        /// interface re-implementation, calls made through that interface reach this method and not
        /// TestStarter's.
        /// </summary>
        public new TaskDefinitionBase CreateTaskDefinition(SolverTask task, SolverTaskStartTag startTag, SandboxMode sandboxModeToBeUsed)
        {
            // Inputs are the external file plus setup.dat from the working directory; the only
            // declared output is result.txt. The sandbox test expects where.txt, which the solver
            // also writes, not to come back.
            return new SimpleTaskDefinition(task,
                new[] { TaskInfoFactory.CreateTaskFileInfo(task, ExternalInput), TaskInfoFactory.CreateTaskFileInfo(task, "setup.dat") },
                new[] { TaskInfoFactory.CreateTaskFileInfo(task, "result.txt") });
        }

        public new ProcessStartInfo CreateProcessStartInfo(SolverTask task, SolverTaskStartTag startTag, ISolutionSettingsEntityProvider solutionSettings)
        {
            // The solver refers to the external input by its bare file name only, for example
            // "material.dat". setup.dat is read before it, which fixes the order of the
            // concatenated result. pwd writes where.txt, a file that is not a declared output.
            return new ProcessStartInfo("/bin/sh", "-c \"cat setup.dat " + Path.GetFileName(ExternalInput) + " > result.txt; pwd > where.txt\"");
        }
    }

    /// <summary>Keeps the map of external files the sandbox reports.</summary>
    public class MapKeeper : IPostProcessSandboxExternalFileMap
    {
        /// <summary>
        /// Null until PostProcessExternalFileMap is called. The sandbox test then looks up the
        /// external file's full path in it and expects its bare name.
        /// </summary>
        public System.Collections.Generic.Dictionary<string, string> Map;
        /// <summary>
        /// Stores the reference passed in as is, so the test sees the same dictionary instance.
        /// </summary>
        public void PostProcessExternalFileMap(System.Collections.Generic.Dictionary<string, string> externalFileMap) { Map = externalFileMap; }
    }

    /// <summary>A start object that describes the solve as a job for the remote solve manager.</summary>
    public class RsmStarter : TestStarter, ICanStartSolverRsmTask
    {
        public CommandsXmlFileWrapper CreateCommandsXmlFile(SolverTask task, SolverTaskStartTag startTag, ISolutionSettingsEntityProvider solutionSettings)
        {
            // The job is named TestJob and runs /bin/sh on every Linux platform with one argument
            // string that writes "remote" to result.txt. The empty array means no environment
            // variables are set.
            return new CommandsXmlFileWrapper("TestJob",
                new[] { new Application("/bin/sh", Platforms.AllLinux) },
                new[] { new Argument("-c \"echo remote > result.txt\"", Platforms.AllLinux) },
                new EnvironmentVariable[0]);
        }
    }

    /// <summary>A start object whose solver fails with exit code 3.</summary>
    public class FailingStarter : TestStarter, ICanStartSolverBackgroundTask
    {
        /// <summary>
        /// Same new-plus-re-listed-interface pattern as SandboxedStarter, so this exit-3 command is
        /// the one the background task runs.
        /// </summary>
        public new ProcessStartInfo CreateProcessStartInfo(SolverTask task, SolverTaskStartTag startTag, ISolutionSettingsEntityProvider solutionSettings)
        {
            return new ProcessStartInfo("/bin/sh", "-c \"exit 3\"");
        }
    }

    /// <summary>A status transaction that needs no job manager.</summary>
    internal class TestStatusTransaction : BaseRsmStatusQueryTransaction<string>
    {
        public TestStatusTransaction(string taskId) : base(taskId) { }
        /// <summary>
        /// Returns a fixed string, so the overseer test needs no job manager to answer a query.
        /// </summary>
        protected override string DoGetData() { return "status"; }
    }

    /// <summary>
    /// Both flags are false, so the SEC conversion is asked to bootstrap neither the application
    /// nor its arguments.
    /// </summary>
    public class NoBootstrapping : Melmedex.Addins.Infrastructure.Solving.Sec.Interfaces.IProvideSecInteractionSettings
    {
        public bool BootstrapApplication { get { return false; } }
        public bool BootstrapArguments { get { return false; } }
    }

    public class SolveJobTests
    {
        /// <summary>
        /// Wraps a plain /bin/sh start info for SEC and runs it to completion, returning its exit
        /// code. The input writer is rooted in the test directory, and its pending writes are
        /// flushed before the process starts, so anything the conversion queued is written first.
        /// </summary>
        private static int RunThroughSec(Directory_ directory, string arguments)
        {
            var writer = new AddinSecInputWriter(directory.WorkingDirectory);
            var startInfo = SecUtilities.ConvertToSecProcessStartInfo(new ProcessStartInfo("/bin/sh", arguments), writer, new NoBootstrapping());
            writer.FlushPendingWrites();
            // The working directory is set after the conversion, so the wrapped process runs in
            // the test directory and relative paths such as result.txt resolve there.
            startInfo.WorkingDirectory = directory.WorkingDirectory;
            using (var process = Process.Start(startInfo))
            {
                process.WaitForExit();
                return process.ExitCode;
            }
        }

        [Fact]
        public void SecRunsTheSolverItsInputNamesAndLeavesAFailingExitCode()
        {
            var directory = Directory_.New();
            // Exit code 0 and the file's content show the command ran through the wrapper. The
            // next assertion checks that the start-failure check, given a null second argument,
            // reports no failure.
            Assert.Equal(0, RunThroughSec(directory, "-c \"echo 'solved by sec' > result.txt\""));
            Assert.Equal("solved by sec", File.ReadAllText(Path.Combine(directory.WorkingDirectory, "result.txt")).Trim());
            Assert.False(SecUtilities.DidSecFailToStartStart(directory.WorkingDirectory, null));

            var failing = Directory_.New();
            // The wrapped exit code 3 comes back from the process. DetermineSolverNonZeroExitCode
            // then reads the same 3 back from the directory and sets found.
            Assert.Equal(3, RunThroughSec(failing, "-c \"exit 3\""));
            bool found;
            Assert.Equal(3, SecUtilities.DetermineSolverNonZeroExitCode(failing.WorkingDirectory, out found));
            Assert.True(found);
        }

        [Fact]
        public void RemoteSolveRunsAsAJobThatTheTaskWaitsFor()
        {
            // A GUID in "N" format (32 hex digits, no dashes) gives every test its own project
            // folder, so the tests share no files.
            var app = new HostApplication(Path.Combine(Path.GetTempPath(), "infra-tests-" + Guid.NewGuid().ToString("N")));
            var container = new DataObjectContainer("Infrastructure.Tests:Solution");
            app.Project.AddContainer(container, "Solution", "TestKey");
            // Created only for its effect on the container; the reference is not kept.
            new ComponentSolveSettingsForAddinEntity(ComponentSolveSettingsForAddinEntity.Type, container);
            var solution = new TestSolution("Solution", container);
            // The Directory_ constructor creates this folder, so the working directory exists
            // before the task starts.
            var owner = new Directory_(Path.Combine(app.Project.FileManager.ProjectDirectory, "dp0", "SYS", "Solution"));

            // The blocking task is expected to finish inside Start: the test asserts Completed
            // straight away, with no polling or Reconnect.
            var task = new SolverRsmTaskBlocking("Task", solution, false);
            // SandboxMode.None runs the job on the owner directory itself, so result.txt and the
            // commands XML file are looked for there.
            var state = task.Start(app.RootContext, new RsmStarter(), new SolverTaskStartTag(owner.WorkingDirectory), new SolverTaskSandboxInformation(SandboxMode.None));

            Assert.Equal(UpdateState.StateCode.Completed, state.State);
            Assert.Equal("remote", File.ReadAllText(Path.Combine(owner.WorkingDirectory, "result.txt")).Trim());
            Assert.True(File.Exists(Path.Combine(owner.WorkingDirectory, Melmedex.Rsm.Client.CommandsXml.CommandsXmlFile.FileName)));
            Assert.True(solution.Succeeded);
        }

        [Fact]
        public void SandboxedSolveCopiesInputsInAndOnlyTheOutputsBack()
        {
            var app = new HostApplication(Path.Combine(Path.GetTempPath(), "infra-tests-" + Guid.NewGuid().ToString("N")));
            var container = new DataObjectContainer("Infrastructure.Tests:Solution");
            app.Project.AddContainer(container, "Solution", "TestKey");
            new ComponentSolveSettingsForAddinEntity(ComponentSolveSettingsForAddinEntity.Type, container);
            var solution = new TestSolution("Solution", container);
            var owner = new Directory_(Path.Combine(app.Project.FileManager.ProjectDirectory, "dp0", "SYS", "Solution"));
            // setup.dat sits inside the working directory, while material.dat is written to a
            // separate temp folder, so the task treats it as external.
            owner.Write("setup.dat", "setup\n");
            var elsewhere = Directory_.New();
            string external = elsewhere.Write("material.dat", "material\n");

            var task = new SolverBackgroundTask("Task", solution, false);
            var keeper = new MapKeeper();
            // SandboxMode.All, with the keeper passed as the post-processor that receives the
            // external file map.
            task.Start(app.RootContext, new SandboxedStarter { ExternalInput = external }, new SolverTaskStartTag(owner.WorkingDirectory),
                new SolverTaskSandboxInformation(SandboxMode.All, null, keeper));
            // Polls up to 100 times at 100 ms, about 10 s at most, and stops early once the task
            // is no longer running. Reconnect is called either way.
            for (int i = 0; i < 100 && task.IsRunning(); i++) Thread.Sleep(100);
            task.Reconnect(app.RootContext);

            // The exact text "setup\nmaterial\n" shows that both inputs reached the sandbox and
            // were concatenated in the order the command names them.
            Assert.Equal("setup\nmaterial\n", File.ReadAllText(Path.Combine(owner.WorkingDirectory, "result.txt")));
            // where.txt was written in the sandbox but not declared as an output, so its absence
            // shows only result.txt was copied back.
            Assert.False(File.Exists(Path.Combine(owner.WorkingDirectory, "where.txt")));
            // The external file's full path maps to its sandbox name, "material.dat".
            Assert.Equal("material.dat", keeper.Map[external]);
            // No "_Sandbox" folder is left next to the working directory.
            Assert.False(Directory.Exists(owner.WorkingDirectory + "_Sandbox"));
            Assert.True(solution.Succeeded);
        }

        [Fact]
        public void BackgroundSolveRunsTheSolverInTheWorkingDirectoryAndReconnects()
        {
            var app = new HostApplication(Path.Combine(Path.GetTempPath(), "infra-tests-" + Guid.NewGuid().ToString("N")));
            var container = new DataObjectContainer("Infrastructure.Tests:Solution");
            app.Project.AddContainer(container, "Solution", "TestKey");
            // NumberOfProcesses = 2 must reach CreateProcessStartInfo through solutionSettings,
            // where it ends up in result.txt.
            new ComponentSolveSettingsForAddinEntity(ComponentSolveSettingsForAddinEntity.Type, container) { NumberOfProcesses = 2 };
            var solution = new TestSolution("Solution", container);
            var workingDirectory = Path.Combine(app.Project.FileManager.ProjectDirectory, "dp0", "SYS", "Solution");
            Directory.CreateDirectory(workingDirectory);

            var task = new SolverBackgroundTask("Task", solution, false);
            var state = task.Start(app.RootContext, new TestStarter(), new SolverTaskStartTag(workingDirectory), new SolverTaskSandboxInformation(SandboxMode.None));
            // The background task returns from Start while the solver is still running, unlike the
            // blocking remote task.
            Assert.Equal(UpdateState.StateCode.Running, state.State);

            for (int i = 0; i < 100 && task.IsRunning(); i++) Thread.Sleep(100);
            // Succeeded is checked only after this call, so the success callback is expected to
            // run during Reconnect.
            task.Reconnect(app.RootContext);

            Assert.Equal("solved with 2", File.ReadAllText(Path.Combine(workingDirectory, "result.txt")).Trim());
            Assert.True(solution.Succeeded);
        }

        [Fact]
        public void AFailingSolveWhoseSolutionReturnedResultsMarksTheContainerModified()
        {
            var app = new HostApplication(Path.Combine(Path.GetTempPath(), "infra-tests-" + Guid.NewGuid().ToString("N")));
            var container = new DataObjectContainer("Infrastructure.Tests:Solution");
            app.Project.AddContainer(container, "Solution", "TestKey");
            new ComponentSolveSettingsForAddinEntity(ComponentSolveSettingsForAddinEntity.Type, container);
            var solution = new TestSolution("Solution", container);
            var workingDirectory = Path.Combine(app.Project.FileManager.ProjectDirectory, "dp0", "SYS", "Solution");
            Directory.CreateDirectory(workingDirectory);

            var task = new SolverBackgroundTask("Task", solution, false);
            task.Start(app.RootContext, new FailingStarter(), new SolverTaskStartTag(workingDirectory), new SolverTaskSandboxInformation(SandboxMode.None));
            for (int i = 0; i < 100 && task.IsRunning(); i++) Thread.Sleep(100);

            // Reconnecting the failed solve throws and the object is not marked successful. The
            // container is still expected to be flagged as modified.
            Assert.ThrowsAny<Exception>(() => task.Reconnect(app.RootContext));
            Assert.False(solution.Succeeded);
            Assert.True(app.Project.IsModified(container.ContainerReference));
        }

        [Fact]
        public void ATaskActivatedBeforeAllUpdatesCompletedIsNotQueriedUntilActivatedAgain()
        {
            // The overseer keeps static caches, so they are cleared here and again at the end to
            // keep other tests unaffected.
            RsmStatusQueryTransactionOverseer.ClearCaches();
            RsmStatusQueryTransactionOverseer.ActivateTaskId("task");
            // RemoveAllActiveTaskIds is private and static, so it is called by reflection with two
            // null arguments after "task" was activated. PerformQuery then returns true without
            // invoking the delegate, and queries stays 0.
            typeof(RsmStatusQueryTransactionOverseer).GetMethod("RemoveAllActiveTaskIds", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, new object[] { null, null });

            int queries = 0;
            InvokeQuery<string> query = (id, context, data) => { queries++; return true; };
            Assert.True(RsmStatusQueryTransactionOverseer.PerformQuery("task", query, id => new TestStatusTransaction(id)));
            Assert.Equal(0, queries);

            // Activating the id again makes the next PerformQuery run the delegate exactly once.
            RsmStatusQueryTransactionOverseer.ActivateTaskId("task");
            RsmStatusQueryTransactionOverseer.PerformQuery("task", query, id => new TestStatusTransaction(id));
            Assert.Equal(1, queries);
            RsmStatusQueryTransactionOverseer.ClearCaches();
        }
    }
}
