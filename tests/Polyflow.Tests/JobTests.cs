/*
 * Loads the Polyflow add-in into a host application as the host does, drives it with script
 * journals and then checks the files and project data left behind. Start points AWP_ROOT at a
 * program folder under the repository root, creates a host application in a fresh temp folder and
 * loads the add-in assembly. System creates a POLYFLOW system and binds its setup and solution
 * containers, and Setup adds a mesh conversion, an edit from a console file and a setup update.
 * Most tests append their own journal lines to Setup and assert on the system's working directory,
 * dp0/<system>/PFL. The assembly attribute turns off parallel runs, which matters because Start
 * and some journals set process-wide environment variables.
 */
using System;
using System.IO;
using System.Text.RegularExpressions;
using Melmedex.Polyflow;
using Melmedex.Framework;
using Melmedex.Host;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Polyflow.Tests
{
    /// <summary>The add-in loaded as the host loads it, run from journals, the external programs being the stand-ins.</summary>
    public class JobTests
    {
        /// <summary>
        /// Four levels above the test assembly's base directory; the program path in Start is built
        /// from here.
        /// </summary>
        static readonly string Root = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../.."));

        internal static HostApplication Start()
        {
            // Set before the host application is created and the add-ins are loaded, and never
            // reset, so each Start sets it again.
            Environment.SetEnvironmentVariable("AWP_ROOT", Path.Combine(Root, "stubs/Programs/polyflow/bin/Debug"));
            var app = new HostApplication(Path.Combine(Path.GetTempPath(), "polyflow-jobs-" + Guid.NewGuid().ToString("N")));
            Program.LoadAddins(app, typeof(Melmedex.Polyflow.Addin).Assembly);
            return app;
        }

        /// <summary>
        /// The journal variables system, setup and solution are used by the lines every test
        /// appends after this text.
        /// </summary>
        internal const string System = "system = CreateSystemFromTemplate(TemplateName='POLYFLOW')\n" +
                              "setup = GetContainerForSystemComponent(System=system, ComponentName='Setup')\n" +
                              "solution = GetContainerForSystemComponent(System=system, ComponentName='Solution')\n";

        internal static string Setup(HostApplication app)
        {
            // The mesh and console files are written in the project folder, outside the system's
            // working directory, and passed to the journal by absolute path.
            string mesh = Path.Combine(app.Project.FileManager.ProjectDirectory, "fluent.msh");
            File.WriteAllText(mesh, "fluent mesh\nnodes 4\n");
            string console = Path.Combine(app.Project.FileManager.ProjectDirectory, "edit.cons");
            File.WriteAllText(console, "\nSTOP\n");
            // EditSetup must return a truthy value or the journal's assert fails. UpdateSetup then
            // runs, and the first test expects the setup to be COMPONENTUPTODATE afterwards.
            return System +
                "ConvertFluentFile(SetupContainer=setup, FluentFilePath='" + mesh + "')\n" +
                "assert EditSetup(SetupContainer=setup, templateMode=False, ConsoleFilePath='" + console + "')\n" +
                "UpdateSetup(Container=setup)\n";
        }

        internal static string WorkingDirectory(HostApplication app, string system)
        {
            // For example, system folder "PFL" gives .../dp0/PFL/PFL, an extrusion system
            // "PFL-EX", and the duplicated system in a later test "SYS-2".
            return Path.Combine(app.Project.FileManager.ProjectDirectory, "dp0", system, "PFL");
        }

        [Fact]
        public void SetupCellConvertsTheMeshAndWritesTheSetupWithPolydata()
        {
            var app = Start();
            Program.RunJournal(app, Setup(app) + "assert str(GetSetupStatus(Container=setup).State) == 'COMPONENTUPTODATE'\n");
            string work = WorkingDirectory(app, "PFL");
            // The converted mesh records that it came from the Fluent file, and the setup file
            // names convert.msh as its mesh.
            Assert.Contains("SOURCE fluent", File.ReadAllText(Path.Combine(work, "convert.msh")));
            Assert.Contains("MESH convert.msh", File.ReadAllText(Path.Combine(work, "polyflow.dat")));
            Assert.True(File.Exists(Path.Combine(work, "config_polydata.p3rc")));
        }

        [Fact]
        public void AnExtrusionSystemIsNamedAfterItsTemplateAndItsSetupWrittenForExtrusion()
        {
            var app = Start();
            // Only the template name is swapped; every other line of the setup journal stays as it
            // is.
            Program.RunJournal(app, Setup(app).Replace("'POLYFLOW'", "'POLYFLOW - Extrusion'"));
            Assert.Contains("MODE EXTRUSION", File.ReadAllText(Path.Combine(WorkingDirectory(app, "PFL-EX"), "polyflow.dat")));
        }

        [Fact]
        public void SolutionIsSolvedThroughTheSolverTaskAndItsResultsRegistered()
        {
            var app = Start();
            Program.RunJournal(app, Setup(app) + "UpdateSolution(Container=solution)\n");
            string work = WorkingDirectory(app, "PFL");
            // The listing file contains the command line "-ID polyflow.dat -OUT polyflow.lst",
            // which shows the arguments the solver was given.
            Assert.Contains("-ID polyflow.dat -OUT polyflow.lst", File.ReadAllText(Path.Combine(work, "polyflow.lst")));
            Assert.True(File.Exists(Path.Combine(work, "Outputs", "cfx.res")));
            // The first PolyflowSolution container holds a PolyflowSolutionType object whose
            // GeneratedFiles map must contain "last result[formatted]" after the solve.
            var post = app.Project.GetContainersByType("Melmedex.Polyflow.Addin:PolyflowSolution")[0];
            var generated = (System.Collections.Generic.Dictionary<string, Melmedex.Core.DataModel.DataReference>)
                app.Project.GetProperty(app.Project.GetDataReferencesByType(post, "PolyflowSolutionType")[0], "GeneratedFiles");
            Assert.Contains("last result[formatted]", generated.Keys);
            Assert.True(File.Exists(Path.Combine(work, "polyflow.p_res")));
            // resetting the setup and deleting the solution leave no reference to the setup's mesh behind
            app.Invoke("ResetSetup", new System.Collections.Generic.Dictionary<string, object> { { "Container", app.Project.GetContainersByType("Melmedex.Polyflow.Addin:PolyflowSetup")[0] } });
            app.Invoke("DeleteSolution", new System.Collections.Generic.Dictionary<string, object> { { "Container", post } });
            Assert.False(File.Exists(Path.Combine(work, "polyflow.p_res")));
        }

        /// <summary>
        /// A Python preamble that imports the CLR types the journals need and sets data to the
        /// first DataObjectContainer among the solution's container objects. The task and settings
        /// objects are found from data.
        /// </summary>
        internal const string SolutionObjects = "import System, clr\nclr.AddReference('Melmedex.Addins.Infrastructure')\nclr.AddReference('Melmedex.Framework')\n" +
            "from Melmedex.Addins.Infrastructure.Solving.Data import SolverTask\n" +
            "from Melmedex.Core.DataModel.DataObjects import DataObjectContainer\n" +
            "from Melmedex.Framework import HostApplication\n" +
            "data = [o for o in HostApplication.Current.Project.GetContainerObjects(solution) if isinstance(o, DataObjectContainer)][0]\n";

        [Fact]
        public void ExpertPropertiesOfTheSolutionReachTheSolverInput()
        {
            var app = Start();
            // Setting Application through the expert string must make UpdateSolution fail with
            // "Application is reserved". If the solve succeeds instead, the AssertionError raised
            // inside the try is caught by the same except, and its assert then fails because the
            // message is "solved".
            Program.RunJournal(app, Setup(app) + SolutionObjects +
                "SetEntityProperty(Entity=data.GetDataObjectsByType('ExpertProperties')[0].GetDataReference(), PropertyName='ExpertPropertiesString', Value='input:Application=other')\n" +
                "try:\n    UpdateSolution(Container=solution)\n    raise AssertionError('solved')\n" +
                "except Exception as e:\n    assert 'Application is reserved' in str(e), str(e)\n");
        }

        [Fact]
        public void ARemoteSolveRunsAsAJobOfItsScriptsAndIsReconnected()
        {
            var app = Start();
            // UpdateOption is set to SchedulerRsm before solving. The journal then polls IsRunning
            // every 200 ms with no limit, reconnects and expects the result key to be registered.
            Program.RunJournal(app, Setup(app) + SolutionObjects + "from Melmedex.JobManager.Data import JobRunMode\n" +
                "SetEntityProperty(Entity=data.GetDataObjectsByType('ComponentSolveSettingsForAddin')[0].GetDataReference(), PropertyName='UpdateOption', Value=JobRunMode.SchedulerRsm)\n" +
                "UpdateSolution(Container=solution)\n" +
                "task = SolverTask.GetSolverTaskDataObject(data)\n" +
                "while task.IsRunning(): System.Threading.Thread.Sleep(200)\n" +
                "SolverTaskReconnectCommand(Entity=task.GetDataReference())\n" +
                "assert 'last result[formatted]' in GetEntityProperty(Entity=GetPolyflowPost(Container=solution), PropertyName='GeneratedFiles').Keys\n");
            string work = WorkingDirectory(app, "PFL");
            // The commands file written for the job names polyflowUnix.bat, and the listing shows
            // the same solver arguments as a local solve.
            Assert.Contains("polyflowUnix.bat", File.ReadAllText(Path.Combine(work, "commands.xml")));
            Assert.Contains("-ID polyflow.dat -OUT polyflow.lst", File.ReadAllText(Path.Combine(work, "polyflow.lst")));
        }

        [Fact]
        public void AProjectSavedIntoAnotherFolderTakesItsFilesAndSolvesWhenOpened()
        {
            var app = Start();
            // The project is saved into a separate temp folder and reopened from there before
            // solving, so the solve works on the moved copy's files.
            string project = Path.Combine(Path.GetTempPath(), "polyflow-saved-" + Guid.NewGuid().ToString("N"), "moved.wbpj");
            Directory.CreateDirectory(Path.GetDirectoryName(project));
            Program.RunJournal(app, Setup(app) + "Save(FilePath=r'" + project + "')\nOpen(FilePath=r'" + project + "')\n" +
                "UpdateSolution(Container=solution)\n" +
                "assert str(GetSolutionStatus(Container=solution).State) == 'UpToDate'\n");
            Assert.Contains("data file: polyflow.dat", File.ReadAllText(Path.Combine(WorkingDirectory(app, "PFL"), "polyflow.lst")));
        }

        [Fact]
        public void FluidFlowSystemsAreMadeWithGeometryMeshAndResultsCells()
        {
            var app = Start();
            // global:: is needed here because, inside this class, the simple name System in an
            // expression refers to the const string field and not to the namespace. The type names
            // used with new and in casts are resolved as types, so they do not need it.
            Program.LoadAddins(app, global::System.Reflection.Assembly.Load("Melmedex.AnalysisSystems"));
            // Replacing only TemplateName='POLYFLOW' changes the System line. The setup must then
            // be up to date and have a SimulationGeneratedMesh source, and the loop creates two
            // more systems, each of which must have a Results component.
            Program.RunJournal(app, Setup(app).Replace("TemplateName='POLYFLOW'", "TemplateName='Fluid Flow (POLYFLOW)'") +
                "assert str(GetSetupStatus(Container=setup).State) == 'COMPONENTUPTODATE'\n" +
                "assert 'SimulationGeneratedMesh' in GetSourcesForContainer(Container=setup).Keys\n" +
                "for name in ['Fluid Flow - Extrusion (POLYFLOW)', 'Fluid Flow - Blow Molding (POLYFLOW)']:\n" +
                "    assert GetContainerForSystemComponent(System=CreateSystemFromTemplate(TemplateName=name), ComponentName='Results')\n");
        }

        [Fact]
        public void ARunningSolveIsSwitchedToTheBackgroundAndReconnectedOrStopped()
        {
            var app = Start();
            string project = Path.Combine(app.Project.FileManager.ProjectDirectory, "solve.wbpj");
            // solving() sets POLYFLOW_STANDIN_HOLD to '6', runs UpdateSolution on its own thread
            // and queries GetGuiOperations for 2.5 s, then clears the variable and returns the
            // thread. The first run is switched to the background: results are absent until the
            // journal polls and reconnects. The Abort Update run and the Exit run must each leave
            // the solution Interrupted. The last run is switched to the background, aborted, saved
            // and reopened.
            Program.RunJournal(app, Setup(app) + "Save(FilePath=r'" + project + "')\n" +
                "import System, clr\nclr.AddReference('Melmedex.Addins.Infrastructure')\nclr.AddReference('Melmedex.Framework')\n" +
                "from Melmedex.Addins.Infrastructure.Solving.Data import SolverTask\n" +
                "from Melmedex.Core.DataModel.DataObjects import DataObjectContainer\n" +
                "from Melmedex.Framework import HostApplication\n" +
                // the solve runs on while the journal goes on (the solver stand-in is held running)
                "def solving():\n" +
                "    System.Environment.SetEnvironmentVariable('POLYFLOW_STANDIN_HOLD', '6')\n" +
                "    t = System.Threading.Thread(System.Threading.ThreadStart(lambda: UpdateSolution(Container=solution)))\n" +
                // the menu asked all the while the solve starts
                "    t.Start()\n    w = System.Diagnostics.Stopwatch.StartNew()\n    while w.ElapsedMilliseconds < 2500: GetGuiOperations(Component=solution)\n" +
                "    System.Environment.SetEnvironmentVariable('POLYFLOW_STANDIN_HOLD', None)\n    return t\n" +
                "t = solving()\n" +
                "assert 'Switch Active Solution to Background' in GetGuiOperations(Component=solution)['Enabled']\n" +
                "InvokeGuiOperation(Name='Switch Active Solution to Background', Component=solution)\n" +
                "t.Join()\n" +
                "task = SolverTask.GetSolverTaskDataObject([o for o in HostApplication.Current.Project.GetContainerObjects(solution) if isinstance(o, DataObjectContainer)][0])\n" +
                "assert 'last result[formatted]' not in GetEntityProperty(Entity=GetPolyflowPost(Container=solution), PropertyName='GeneratedFiles').Keys\n" +
                "while task.IsRunning(): System.Threading.Thread.Sleep(200)\n" +
                "SolverTaskReconnectCommand(Entity=task.GetDataReference())\n" +
                "assert 'last result[formatted]' in GetEntityProperty(Entity=GetPolyflowPost(Container=solution), PropertyName='GeneratedFiles').Keys\n" +
                // stopped by the Abort entry or the Exit command: the solution is interrupted
                "t = solving()\nInvokeGuiOperation(Name='Abort Update', Component=solution)\nt.Join()\n" +
                "assert str(GetSolutionStatus(Container=solution).State) == 'Interrupted'\n" +
                "t = solving()\nExit(Container=solution)\nt.Join()\n" +
                "assert str(GetSolutionStatus(Container=solution).State) == 'Interrupted'\n" +
                // a project saved after a background solve was aborted opens again
                "t = solving()\nInvokeGuiOperation(Name='Switch Active Solution to Background', Component=solution)\nt.Join()\n" +
                "InvokeGuiOperation(Name='Abort Update', Component=solution)\n" +
                "Save(FilePath=r'" + project + "')\nOpen(FilePath=r'" + project + "')\n");
        }

        [Fact]
        public void ASetupLinkedToAnotherSystemsSolutionTakesTheMeshItsSolveWrote()
        {
            var app = Start();
            // A second POLYFLOW system named LINKED takes the first system's solution as its
            // setup's source, so its mesh key becomes "last mesh[formatted]". Once the first
            // system is deleted, the sources list is empty and the key has changed.
            Program.RunJournal(app, Setup(app) + "UpdateSolution(Container=solution)\n" +
                "assert str(GetSolutionStatus(Container=solution).State) == 'UpToDate'\n" +
                "linked = GetContainerForSystemComponent(System=CreateSystemFromTemplate(TemplateName='POLYFLOW', Name='LINKED'), ComponentName='Setup')\n" +
                "AddSourceToComponent(SourceComponent=GetComponentsForContainer(Container=solution)[0], TargetComponent=GetComponentsForContainer(Container=linked)[0])\n" +
                "assert GetEntityProperty(Entity=GetPolyflowMesh(Container=linked), PropertyName='OldMeshFileKey') == 'last mesh[formatted]'\n" +
                "assert 'Preferences.../mesh transfer' in GetGuiOperations(Component=linked)['Enabled']\n" +
                // the upstream system deleted, the linked setup has lost its source and its mesh comes back to the project's default
                "DeleteSystem(System=system)\n" +
                "assert list(GetSourcesForContainer(Container=linked).Keys) == []\n" +
                "assert GetEntityProperty(Entity=GetPolyflowMesh(Container=linked), PropertyName='OldMeshFileKey') != 'last mesh[formatted]'\n");
        }

        [Fact]
        public void SolveSettingsShowTheMembersThePolyflowEvaluatorLeaves()
        {
            var app = Start();
            // Only the three solve-setting members are applicable, compared after sorting; the
            // assert's second argument prints the actual list when it fails.
            Program.RunJournal(app, System + "shown = GetApplicableMembers(Entity=Polyflow.GetSolutionSettings(Container=solution))\n" +
                "assert sorted(shown) == ['NumberOfProcesses', 'RsmUserString', 'UpdateOption'], sorted(shown)\n");
        }

        [Fact]
        public void SolutionCellGivesItsObjectsAndStartsItsTools()
        {
            var app = Start();
            // The object getters and tool starts only have to run without throwing; afterwards the
            // Polyflow preferences file must exist.
            Program.RunJournal(app, Setup(app) +
                "assert GetPolyflowSolution(Container=solution) is not None\n" +
                "assert GetPolyflowPost(Container=solution) is not None\n" +
                "assert GetExternalDataOutput(Container=solution) is not None\n" +
                "assert Polyflow.GetSolutionSettings(Container=solution) is not None\n" +
                "StartStatisticsTool(SolutionContainer=solution)\n" +
                "StartCurveTool(SolutionContainer=solution)\n" +
                "StartDiagnosticsTool(SolutionContainer=solution)\n" +
                "ResetSolution(Container=solution)\n");
            Assert.True(File.Exists(Path.Combine(WorkingDirectory(app, "PFL"), "config_polyflow.p3rc")));
        }

        [Fact]
        public void ASolutionWhoseOutputsFolderWasRemovedIsReset()
        {
            var app = Start();
            // The Outputs path is computed before the journal runs. The journal deletes it
            // recursively after the solve, and the reset calls that follow must still succeed for
            // the test to pass.
            string outputs = Path.Combine(WorkingDirectory(app, "PFL"), "Outputs");
            Program.RunJournal(app, Setup(app) + "UpdateSolution(Container=solution)\n" +
                "import System\nSystem.IO.Directory.Delete(r'" + outputs + "', True)\n" +
                "AboutToResetSolution(Container=solution)\n" +
                "ResetSolution(Container=solution)\n");
        }

        [Fact]
        public void PreferencesAreWrittenByPolyprefSetAndLoadedFromAFile()
        {
            var app = Start();
            string prefs = Path.Combine(app.Project.FileManager.ProjectDirectory, "user.p3rc"), work = WorkingDirectory(app, "PFL");
            // The preferences file starts with its Polydata header line. After LoadPreferences,
            // the setup's config_polydata.p3rc must be identical to it.
            File.WriteAllText(prefs, "_Preferences_for_Polydata_\np3rc\n2\nGRAPHIC_MODE NONE\n");
            // Mesh and results preferences are set and then read back from the mesh and solution
            // objects; the Polyflow preferences file must start with its own header.
            Program.RunJournal(app, System + "InitSetupPreferences(SetupContainer=setup)\nInitSolutionPreferences(SolutionContainer=solution)\n" +
                "m = GetPolyflowMesh(Container=setup)\n" +
                "SetMeshPreferences(SetupContainer=setup, meshRestartMode='SingleMeshFile', meshKey='last mesh')\n" +
                "assert str(GetEntityProperty(Entity=m, PropertyName='MeshRestartMode')) == 'SingleMeshFile' and GetEntityProperty(Entity=m, PropertyName='OldMeshFileKey') == 'last mesh'\n" +
                "SetResultsPreferences(SolutionContainer=solution, solverRestartMode='SingleResultFile', resultKey='last result', restartKey='<undefined>', csvKey='<undefined>')\n" +
                "s = GetPolyflowSolution(Container=solution)\n" +
                "assert str(GetEntityProperty(Entity=s, PropertyName='SolverRestartMode')) == 'SingleResultFile' and GetEntityProperty(Entity=s, PropertyName='OldResultFileKey') == 'last result'\n" +
                "Polyflow.LoadPreferences(Container=setup, FilePath=r'" + prefs + "')\n");
            Assert.StartsWith("_Preferences_for_Polyflow_", File.ReadAllText(Path.Combine(work, "config_polyflow.p3rc")));
            Assert.Equal(File.ReadAllText(prefs), File.ReadAllText(Path.Combine(work, "config_polydata.p3rc")));
        }

        [Fact]
        public void MeshesAreConvertedByPolydataOrTakenAsTheyAre()
        {
            var app = Start();
            string dir = app.Project.FileManager.ProjectDirectory, work = WorkingDirectory(app, "PFL");
            File.WriteAllText(Path.Combine(dir, "part.neu"), "gambit mesh\n");
            File.WriteAllText(Path.Combine(dir, "part.poly"), "polycem mesh\n");
            File.WriteAllText(Path.Combine(dir, "my part.msh"), "polyflow mesh\n");
            // The Gambit and Polycem conversions each rewrite convert.msh with their own SOURCE
            // marker. SetMeshFile is then given a name containing a space, and the copy it makes
            // must be named my_part.msh.
            Program.RunJournal(app, System + "import System as S\n" +
                "ConvertGambitFile(SetupContainer=setup, NeutralFilePath=r'" + dir + "/part.neu')\n" +
                "assert 'SOURCE gambit' in S.IO.File.ReadAllText(r'" + work + "/convert.msh')\n" +
                "ConvertPolycemFile(SetupContainer=setup, NeutralFilePath=r'" + dir + "/part.poly')\n" +
                "assert 'SOURCE polycem' in S.IO.File.ReadAllText(r'" + work + "/convert.msh')\n" +
                "SetMeshFile(SetupContainer=setup, FilePath=r'" + dir + "/my part.msh')\n" +
                "assert GetPolyflowMesh(Container=setup) is not None\n");
            // a space in the mesh's name would make the run fail: the setup takes a copy named without it
            Assert.Equal("polyflow mesh\n", File.ReadAllText(Path.Combine(work, "my_part.msh")));
        }

        [Fact]
        public void DownstreamCellsConnectToTheSolutionAndRetrieveItsData()
        {
            var app = Start();
            // A connection key acquired on the post object must be its only PolyflowSolutionType
            // connection, and retrieving with it returns the post object itself. After release the
            // list is empty, and an unknown data type must fail with "not supported".
            Program.RunJournal(app, Setup(app) + "UpdateSolution(Container=solution)\n" +
                "post = GetPolyflowPost(Container=solution)\n" +
                "key = AcquireSolutionConnection(Entity=post, DataType='PolyflowSolutionType')\n" +
                "assert list(GetEntityProperty(Entity=post, PropertyName='DataConnections')['PolyflowSolutionType']) == [key]\n" +
                "assert RetrieveSolutionData(Entity=post, ConnectionKey=key, DataType='PolyflowSolutionType') == post\n" +
                "ReleaseSolutionConnection(Entity=post, ConnectionKey=key)\n" +
                "assert GetEntityProperty(Entity=post, PropertyName='DataConnections')['PolyflowSolutionType'].Count == 0\n" +
                "assert GetExternalDataOutput(Container=solution) is not None and GetExternalDataSetup(Container=solution) is not None\n" +
                "ResetExternalDataOutput(Container=solution)\n" +
                "try:\n    RetrieveSolutionData(Entity=post, ConnectionKey=key, DataType='Unknown')\n    assert False\n" +
                "except Exception as e:\n    assert 'not supported' in str(e)\n");
        }

        [Fact]
        public void APartialUpdateRemapKeepsTheInputFilesItDoesNotRemap()
        {
            var app = Start();
            string dir = app.Project.FileManager.ProjectDirectory;
            File.WriteAllText(Path.Combine(dir, "a.txt"), "a");
            File.WriteAllText(Path.Combine(dir, "b.txt"), "b");
            // The partial-update event lists only a among the affected files, yet InputFiles must
            // still read [a, b], in that order, afterwards.
            Program.RunJournal(app, System + "import clr\nclr.AddReference('Melmedex.Framework')\n" +
                "from Melmedex.Core.DataModel import DataReference\nfrom Melmedex.Core.Events import HostEvents\n" +
                "from System.Collections.Generic import List\n" +
                "a = RegisterFile(FilePath=r'" + dir + "/a.txt')\nb = RegisterFile(FilePath=r'" + dir + "/b.txt')\n" +
                "SetEntityProperty(Entity=GetExternalDataOutput(Container=solution), PropertyName='InputFiles', Value=List[DataReference]([a, b]))\n" +
                "HostEvents.Publish('AboutToDeleteDesignPointFilesFromPartialUpdate', 'Project', 'Project', 'AffectedFiles', List[DataReference]([a]).AsReadOnly())\n" +
                "files = list(GetEntityProperty(Entity=GetExternalDataOutput(Container=solution), PropertyName='InputFiles'))\n" +
                "assert files == [a, b], str(files)\n");
        }

        [Fact]
        public void DuplicatedCellsGetTheirOwnCopiesOfTheFiles()
        {
            var app = Start();
            // Both containers are duplicated with UniqueSystemDirectoryName set to SYS-2 and an
            // empty upstream map. The copy of the setup must be a new container.
            Program.RunJournal(app, Setup(app) + "UpdateSolution(Container=solution)\n" +
                "import clr\nclr.AddReference('Melmedex.Framework')\n" +
                "from Melmedex.Core.DataModel.ProjectSystem import DataContainerReference\n" +
                "from Melmedex.ProjectSchematic import SystemPropertyDictionary\n" +
                "from System.Collections.Generic import Dictionary, List\n" +
                "p = SystemPropertyDictionary()\np['UniqueSystemDirectoryName'] = List[str](['SYS-2'])\n" +
                "m = Dictionary[DataContainerReference, DataContainerReference]()\n" +
                "copy = DuplicateSetupContainer(Container=setup, Name='Copy', UpstreamContainerMap=m, AllSystemProperties=p)\n" +
                "assert copy is not None and copy != setup\n" +
                "DuplicateSolutionContainer(Container=solution, Name='Copy 1', UpstreamContainerMap=m, AllSystemProperties=p)\n");
            string work = WorkingDirectory(app, "PFL"), copy = WorkingDirectory(app, "SYS-2");
            // Each of the four setup files in the duplicate's folder must have the same content as
            // the original.
            foreach (var file in new[] { "polyflow.dat", "convert.msh", "polydata.pub", "config_polydata.p3rc" })
                Assert.Equal(File.ReadAllText(Path.Combine(work, file)), File.ReadAllText(Path.Combine(copy, file)));
        }

        [Fact]
        public void ParametersOfTheUpdFileArePublishedRefreshedAndDeleted()
        {
            var app = Start();
            string upd = Path.Combine(app.Project.FileManager.ProjectDirectory, "templates.upd");
            // Each parameter takes three lines: key, name, value. The first file gives ID1
            // viscosity 1.5 and ID2 density 2.0; the second gives only ID1 with 3.0.
            File.WriteAllText(upd, "ID1\nviscosity\n1.5\nID2\ndensity\n2.0\n");
            File.WriteAllText(upd + "2", "ID1\nviscosity\n3.0\n");
            // Creating from the second file leaves only ID1 and keeps 1.5, while RefreshParameters
            // updates the value to 3.0. Deleting one key or all of them leaves none.
            Program.RunJournal(app, System + "CreateParameters(SetupContainer=setup, updfilename='" + upd + "')\n" +
                "p = GetParameters(Container=setup)\n" +
                "assert sorted(p.Keys) == ['ID1', 'ID2']\n" +
                "assert str(GetEntityProperty(Entity=p['ID2'], PropertyName='ParameterName')) == 'density'\n" +
                "CreateParameters(SetupContainer=setup, updfilename='" + upd + "2')\n" +
                "p = GetParameters(Container=setup)\n" +
                "assert list(p.Keys) == ['ID1'] and GetEntityProperty(Entity=p['ID1'], PropertyName='Value').Value == 1.5\n" +
                "RefreshParameters(SetupContainer=setup, updfilename='" + upd + "2')\n" +
                "assert GetEntityProperty(Entity=GetParameters(Container=setup)['ID1'], PropertyName='Value').Value == 3.0\n" +
                "DeleteParameter(SetupContainer=setup, key='ID1')\n" +
                "assert GetParameters(Container=setup).Count == 0\n" +
                "CreateParameters(SetupContainer=setup, updfilename='" + upd + "')\n" +
                "DeleteAllParameters(SetupContainer=setup)\n" +
                "assert GetParameters(Container=setup).Count == 0\n");
            // After DeleteAllParameters, no ParameterEntity may remain anywhere in the project's
            // parameter data.
            Assert.Empty(Melmedex.ParameterManager.Data.ParameterEntity.Parameters(app.Project)
                .GetDataObjectsByType<Melmedex.ParameterManager.Data.ParameterEntity>());
        }

        [Fact]
        public void AnOlderProjectIsMigratedWhenOpened()
        {
            var app = Start();
            // EnableFileBasedCommunication is set to True so that the reopened project can show it
            // turned back to false.
            Program.RunJournal(app, Setup(app) + "SetEntityProperty(Entity=Polyflow.GetExpertProperties(Container=solution), PropertyName='EnableFileBasedCommunication', Value=True)\n");
            string work = WorkingDirectory(app, "PFL"), path = Path.Combine(app.Project.FileManager.ProjectDirectory, "old.wbpj");
            app.Save(path);
            // the older form: hashes in MD5, an old reading mode apart, a mesh state not yet worked out, no inputs object, the 21.1 handlers not applied
            string xml = File.ReadAllText(path);
            // The current hash values are captured from the saved text, so the reopened project
            // can be checked for the same values.
            string mesh = Regex.Match(xml, "\"OldMshHashCode\": \"(\\w+)\"").Groups[1].Value, rc = Regex.Match(xml, "\"OldHashCode\": \"(\\w+)\"").Groups[1].Value;
            // Removes the handler entries from the saved list, swaps the captured hashes for MD5
            // hashes of the same files, and puts back the Convert reading mode and an Unknown mesh
            // state.
            xml = Regex.Replace(xml, "\nMelmedex.Polyflow.Addin(:Polyflow\\w+.21.1.0.0|.ChangeEnableFileBasedCommunicationFromTrueToFalse)", "")
                .Replace(mesh, Utilities.getMd5Hash(Path.Combine(work, "convert.msh"))).Replace(rc, Utilities.getMd5Hash(Path.Combine(work, "config_polydata.p3rc")))
                .Replace("\"OldMeshReadingMode\": \"Direct\", \"State\": \"UpToDate\"", "\"OldMeshReadingMode\": \"Convert\", \"State\": \"Unknown\"");
            // Singleline lets .*? cross line breaks, and the lazy match ends at the first closing
            // tag, so only the PolyflowInputs object is removed.
            xml = Regex.Replace(xml, "<Object sub-name=\"PFL/PolyflowInputs:[^>]*>.*?</Object>", "", RegexOptions.Singleline);
            File.WriteAllText(path, xml);
            // A new application opens the edited file. The assertions expect the captured hashes,
            // an up-to-date mesh in Direct mode, a recreated PolyflowInputs object and the flag
            // back to false.
            var opened = Start();
            opened.Open(path);
            var setup = opened.Project.GetContainersByType("Melmedex.Polyflow.Addin:PolyflowSetup")[0];
            var meshObject = opened.Project.GetDataReferencesByType(setup, "PolyflowMesh")[0];
            Assert.Equal(mesh, opened.Project.GetProperty(meshObject, "OldMshHashCode"));
            Assert.Equal(rc, opened.Project.GetProperty(opened.Project.GetDataReferencesByType(setup, "PolydataPreference")[0], "OldHashCode"));
            Assert.Equal("UpToDate", opened.Project.GetProperty(meshObject, "State").ToString());
            Assert.Equal("Direct", opened.Project.GetProperty(meshObject, "OldMeshReadingMode").ToString());
            Assert.Equal("UpToDate", opened.Project.GetProperty(opened.Project.GetDataReferencesByType(setup, "PolyflowInputs")[0], "State").ToString());
            var solution = opened.Project.GetContainersByType("Melmedex.Polyflow.Addin:PolyflowSolution")[0];
            Assert.False((bool)opened.Project.GetProperty(opened.Project.GetDataReferencesByType(solution, "ExpertProperties")[0], "EnableFileBasedCommunication"));
        }

        [Fact]
        public void DesignPointAndProjectEventsReachTheHandlerAndObservers()
        {
            var app = Start();
            Program.RunJournal(app, Setup(app) + "UpdateSolution(Container=solution)\n");
            string work = WorkingDirectory(app, "PFL");
            // An empty polydata.lok is placed in the working directory before the design point
            // changes; afterwards polydata.killed must exist.
            File.WriteAllText(Path.Combine(work, "polydata.lok"), "");
            Program.RunJournal(app, "SetBaseDesignPoint(DesignPoint=CreateDesignPoint(Name='DP1'))\n" +
                "Save(FilePath='" + Path.Combine(app.Project.FileManager.ProjectDirectory, "events.wbpj") + "')\n");
            // leaving the base design point stops the editor; a saved project gets the solution's files backed up
            Assert.True(File.Exists(Path.Combine(work, "polydata.killed")));
            // The project backup folder must hold at least one file whose name starts with
            // "polyflow.lst.".
            Assert.NotEmpty(Directory.GetFiles(Melmedex.Core.FileManagement.FileManager.GetProjectBackupDirectory(app.Project.FileManager.GetProjectFilePath()), "polyflow.lst.*"));
        }
    }
}
