// The add-in's GUI operations (context-menu entries of the Setup and Solution cells) as the host registers, shows and
// invokes them on a component a journal made: GetGuiOperations gives the entries shown, InvokeGuiOperation chooses one.
using System;
using System.IO;
using System.Linq;
using Melmedex.Framework;
using Melmedex.Host;
using Melmedex.UI;
using Xunit;

namespace Polyflow.Tests
{
    public class GuiTests
    {
        const string Shown = "def shown(c): return GetGuiOperations(Component=c)['Enabled']\n";

        static HostApplication Start(string hold = null)
        {
            Environment.SetEnvironmentVariable("POLYFLOW_STANDIN_HOLD", hold);
            return JobTests.Start();
        }

        [Fact]
        public void LoadingTheAddinRegistersItsOperations()
        {
            Start();
            var names = UIManager.Instance.Operations.Where(t => t.Assembly == typeof(Melmedex.Polyflow.Addin).Assembly).Select(UIManager.GetOperationName).ToList();
            Assert.Equal(29, names.Count);
            Assert.Contains("Edit...", names);
            Assert.Contains("Preferences.../Polyflow", names);
            Assert.Contains("Abort Update", names);
        }

        [Fact]
        public void SetupImportOperationsImportTheFileChosenInTheirDialog()
        {
            var app = Start();
            string dir = app.Project.FileManager.ProjectDirectory, work = JobTests.WorkingDirectory(app, "SYS");
            File.WriteAllText(Path.Combine(dir, "part.neu"), "gambit mesh\n");
            File.WriteAllText(Path.Combine(dir, "imported.dat"), "BEGIN OPEN\nTASK_FEM\nMESH convert.msh\nENDOF OPEN\n");
            File.WriteAllText(Path.Combine(dir, "law.udf"), "udf\n");
            File.WriteAllText(Path.Combine(dir, "notes.txt"), "notes\n");
            Program.RunJournal(app, JobTests.System + Shown +
                "assert 'Edit...' not in shown(setup) and 'Info Conversion...' not in shown(setup)\n" +
                "assert InvokeGuiOperation(Name='Import Mesh ...', Component=setup, FilePath=r'" + dir + "/part.neu') == 'LoadPolyflowMesh'\n" +
                "assert 'Edit...' in shown(setup) and 'Info Conversion...' in shown(setup)\n" +
                "InvokeGuiOperation(Name='Info Conversion...', Component=setup)\n" +
                "InvokeGuiOperation(Name='Import Polyflow Dat ...', Component=setup, FilePath=r'" + dir + "/imported.dat')\n" +
                "InvokeGuiOperation(Name='Import Udf ...', Component=setup, FilePath=r'" + dir + "/law.udf')\n" +
                "InvokeGuiOperation(Name='Import any file ...', Component=setup, FilePath=r'" + dir + "/notes.txt')\n" +
                "InvokeGuiOperation(Name='Import any file ...', Component=setup)\n" +
                "UpdateSetup(Container=setup)\n" +
                "assert str(GetSetupStatus(Container=setup).State) == 'COMPONENTUPTODATE'\n" +
                // the solution cell shows none of the setup's entries
                "assert not [n for n in shown(solution) if n.startswith('Import')]\n");
            Assert.Contains("SOURCE gambit", File.ReadAllText(Path.Combine(work, "convert.msh")));
            Assert.Contains("TASK_FEM", File.ReadAllText(Path.Combine(work, "imported.dat")));
            Assert.True(File.Exists(Path.Combine(work, "Inputs", "law.udf")));
            Assert.True(File.Exists(Path.Combine(work, "Inputs", "notes.txt")));
        }

        [Fact]
        public void EditStartsPolydataAndExitStopsItOnlyWhenTheUserConfirms()
        {
            var app = Start("20");
            string mesh = Path.Combine(app.Project.FileManager.ProjectDirectory, "part.neu"), work = JobTests.WorkingDirectory(app, "SYS");
            File.WriteAllText(mesh, "gambit mesh\n");
            Program.RunJournal(app, JobTests.System + Shown +
                "InvokeGuiOperation(Name='Import Mesh ...', Component=setup, FilePath=r'" + mesh + "')\n" +
                "assert 'Exit...' not in shown(setup)\n" +
                "assert InvokeGuiOperation(Name='Edit...', Component=setup) == 'ModifyInPolydataGui'\n" +
                // while the editor runs the setup offers only Exit and the entries that do not touch the setup
                "assert 'Exit...' in shown(setup) and 'Edit...' not in shown(setup) and 'Import Mesh ...' not in shown(setup)\n" +
                "import System\n" +
                "for i in range(100):\n    if System.IO.File.Exists(r'" + work + "/polydata.lok'): break\n    System.Threading.Thread.Sleep(100)\n" +
                "InvokeGuiOperation(Name='Exit...', Component=setup)\n" +
                "assert 'Exit...' in shown(setup)\n" +
                "InvokeGuiOperation(Name='Exit...', Component=setup, Choice='Yes')\n" +
                "assert 'Exit...' not in shown(setup) and 'Edit...' in shown(setup)\n");
            Assert.True(File.Exists(Path.Combine(work, "polydata.killed")));
        }

        [Fact]
        public void ToolOperationsStartTheirProgramsWhichHideTheEntryWhileTheyRun()
        {
            var app = Start();
            string work = JobTests.WorkingDirectory(app, "SYS");
            Program.RunJournal(app, JobTests.Setup(app) + Shown + "UpdateSolution(Container=solution)\n" +
                // outputs of solver options the stand-in does not model: diagnostics, the initial state, an optimization listing
                "import System\n" +
                "for output in ['instances.clp', 'ini.cfx.res', 'optimization.lst']:\n" +
                "    System.IO.File.WriteAllText(r'" + work + "/Outputs/' + output, output)\n" +
                "System.Environment.SetEnvironmentVariable('POLYFLOW_STANDIN_HOLD', '20')\n" +
                "for name, cell in [('Polystat', solution), ('Polycurve', solution), ('Polydiag', solution), ('Polyfuse', setup), ('Polymat', setup), ('Preferences.../Polydata', setup), ('Preferences.../Polyflow', solution)]:\n" +
                "    assert name in shown(cell), name\n" +
                "    InvokeGuiOperation(Name=name, Component=cell)\n" +
                "    assert name not in shown(cell), name\n" +
                "for name in ['Listing Viewer...', 'Listing Viewer (optimization)...', 'See initial state in CFD-Post']:\n" +
                "    InvokeGuiOperation(Name=name, Component=solution)\n" +
                "System.Environment.SetEnvironmentVariable('POLYFLOW_STANDIN_HOLD', None)\n");
        }

        [Fact]
        public void HousekeepingOperationsClearTemporaryFilesAndWriteTheDevelopmentInfo()
        {
            var app = Start();
            string work = JobTests.WorkingDirectory(app, "SYS");
            string info = "for name, output in [('Info Generated files ... (Development)', 'generated_files.txt'), ('Info System Content... (Development)', 'system_content.txt'), ('Info All Systems Content... (Development)', 'all_systems_content.txt')]:\n";
            Environment.SetEnvironmentVariable("MELMEDEX_FRAMEWORK_DEVELOPMENT", null);
            try
            {
                Program.RunJournal(app, JobTests.Setup(app) + Shown + "assert 'Clear temporary files' not in shown(solution)\n" +
                    "UpdateSolution(Container=solution)\n" +
                    info + "    assert name not in shown(solution)\n" +
                    "InvokeGuiOperation(Name='Clear temporary files', Component=solution)\n" +
                    "assert 'Clear temporary files' not in shown(solution)\n" +
                    "import System\nSystem.Environment.SetEnvironmentVariable('MELMEDEX_FRAMEWORK_DEVELOPMENT', '1')\n" +
                    info + "    InvokeGuiOperation(Name=name, Component=solution)\n");
            }
            finally
            {
                Environment.SetEnvironmentVariable("MELMEDEX_FRAMEWORK_DEVELOPMENT", null);
            }
            Assert.False(Directory.Exists(Path.Combine(work, "temporary", "polyflow")));
            Assert.True(File.Exists(Path.Combine(work, "polyflow.lst")));
            Assert.Contains("polyflow.p_res", File.ReadAllText(Path.Combine(work, "generated_files.txt")));
            Assert.Contains("PolyflowSetup", File.ReadAllText(Path.Combine(work, "system_content.txt")));
            Assert.True(File.Exists(Path.Combine(work, "all_systems_content.txt")));
        }

        [Fact]
        public void SolveControlOperationsActOnlyOnARunningSolve()
        {
            var app = Start();
            Program.RunJournal(app, JobTests.Setup(app) + Shown + "UpdateSolution(Container=solution)\n" +
                "assert 'Switch Active Solution to Background' not in GetGuiOperations(Component=solution)['Visible']\n" +
                "assert 'Abort Update' in shown(solution)\n" +
                "try:\n    InvokeGuiOperation(Name='Abort Update', Component=solution)\n    assert False\n" +
                "except Exception as e:\n    assert 'already ended' in str(e)\n");
        }
    }
}
