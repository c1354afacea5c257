// The GUI add-in's operations as the host registers, shows and invokes them on a selected component or file.
using System;
using System.IO;
using System.Linq;
using Melmedex.Core.DataModel;
using Melmedex.UI;
using Xunit;

namespace TurboSystemGui.Tests
{
    public class LoadTests
    {
        [Fact]
        public void GuiAddinRegistersItsOperationsAndTheHostShowsThemByView()
        {
            var host = new GuiHost();
            var names = UIManager.Instance.Operations.Where(t => t.Assembly == typeof(Melmedex.TurboSystem.Gui.GuiAddin).Assembly).Select(UIManager.GetOperationName).ToList();
            Assert.Contains("Import File/Import onto Schematic", names);
            Assert.Contains("Import File", names);
            Assert.Contains("Create New", names);
            // On a TS Mesh component, Create New is enabled, while both import entries and Write
            // Operating Points (Beta) are not even visible.
            host.Run("system = CreateSystemFromTemplate(TemplateName='TSMeshTestSystem')\n" +
                     "mesh = GetContainerForSystemComponent(System=system, ComponentName='Turbo Mesh')\n" +
                     "shown = GetGuiOperations(Component=mesh)\n" +
                     "assert 'Create New' in shown['Enabled']\n" +
                     "assert 'Import File/Import onto Schematic' not in shown['Visible'] and 'Import File' not in shown['Visible']\n" +
                     "assert 'Write Operating Points (Beta)' not in shown['Visible']\n");
        }
    }

    public class ImportTests
    {
        [Fact]
        public void ImportOntoSchematicImportsABladeGenFileThroughItsFileTypeOnly()
        {
            var host = new GuiHost();
            // Imported is static and may hold paths from an earlier test, so it is cleared first.
            TurboTestAddin.Imported.Clear();
            string bgd = Path.Combine(host.Directory, "rotor.bgd"), inf = Path.Combine(host.Directory, "mesh.inf");
            File.WriteAllText(bgd, "bgd");
            File.WriteAllText(inf, "inf");
            // Registers both files, checks which file type offers the schematic import, then
            // invokes it on the .bgd file. The operation returns "ImportAction".
            host.Run("bgd = RegisterFile(FilePath=r'" + bgd + "', FileType=GetFileType(FileTypeName='BladeGen'))\n" +
                     "inf = RegisterFile(FilePath=r'" + inf + "', FileType=GetFileType(FileTypeName='TurboSystemInfo'))\n" +
                     "assert 'Import File/Import onto Schematic' in GetGuiOperations(Component=bgd)['Enabled']\n" +
                     "assert 'Import File/Import onto Schematic' not in GetGuiOperations(Component=inf)['Visible']\n" +
                     "assert InvokeGuiOperation(Name='Import onto Schematic', Component=bgd) == 'ImportAction'\n");
            // The test command received only the .bgd path, and in full form.
            Assert.Equal(new[] { Path.GetFullPath(bgd) }, TurboTestAddin.Imported);
            var inf_ = host.Invoke("GetRegisteredFile", "FilePath", inf);
            // Outside the journal, invoking the import on the INF file fails with "not available".
            // Single then shows nothing more was imported.
            Assert.Contains("not available", Assert.ThrowsAny<Exception>(() => host.Invoke("InvokeGuiOperation", "Name", "Import onto Schematic", "Component", inf_)).Message);
            Assert.Single(TurboTestAddin.Imported);
        }
    }

    public class SubmenuTests
    {
        [Fact]
        public void CreateNewSubmenuHolderShowsOnASingleComponentAndInvokingItChangesNothing()
        {
            var host = new GuiHost();
            var system = host.Invoke("CreateSystemFromTemplate", "TemplateName", "TSMeshTestSystem");
            var mesh = host.Invoke("GetContainerForSystemComponent", "System", system, "ComponentName", "Turbo Mesh");
            // Counting containers before and after shows that Create New only returns its submenu
            // name and adds nothing to the project.
            int containers = host.App.Project.GetContainers().Count;
            Assert.Equal("ClearOldSolutionDataSubmenu", host.Invoke("InvokeGuiOperation", "Name", "Create New", "Component", mesh));
            Assert.Equal(containers, host.App.Project.GetContainers().Count);
            // An unknown operation name fails with "No GUI operation".
            Assert.Contains("No GUI operation", Assert.ThrowsAny<Exception>(() => host.Invoke("InvokeGuiOperation", "Name", "No Such Entry", "Component", mesh)).Message);
        }
    }
}
