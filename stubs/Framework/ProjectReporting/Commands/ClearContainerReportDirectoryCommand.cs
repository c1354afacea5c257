// Host stand-in: empties (and makes) a container's report folder and gives back its path.
using System.IO;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataSpecs;

namespace Melmedex.ProjectReporting.Commands
{
    [Command("ClearContainerReportDirectory", Exposure = ExposureLevel.Internal)]
    public partial class ClearContainerReportDirectoryCommand : ICommand
    {
        [Parameter] public DataContainerReference Container;
        [Parameter] public string SubDirectory;
        [Parameter(IsReturnValue = true)] public Output<string> Directory;

        public void Execute(IFullContext context)
        {
            string dir = Path.Combine(context.Project.FileManager.GetProjectDirectoryPath(), "dp0", "reports", Container.Name ?? "Cell", SubDirectory ?? "");
            if (System.IO.Directory.Exists(dir)) System.IO.Directory.Delete(dir, true);
            System.IO.Directory.CreateDirectory(dir);
            Directory.Set(dir);
        }

        public static string InvokeAndWait(IProtectedContext context, DataContainerReference Container, string SubDirectory)
        {
            var command = new ClearContainerReportDirectoryCommand { Container = Container, SubDirectory = SubDirectory, Directory = new Output<string>() };
            context.InvokeAsync(command).Wait();
            return command.Directory.Get();
        }
    }
}
