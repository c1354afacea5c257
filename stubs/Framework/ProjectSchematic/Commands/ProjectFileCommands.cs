// Host stand-in: the host's commands that save the project to a file and open one.
using Melmedex.Core.Commands;
using Melmedex.Core.DataSpecs;

namespace Melmedex.ProjectSchematic.Commands
{
    [Command("Save", Exposure = ExposureLevel.Public)]
    public partial class SaveProjectCommand : ICommand
    {
        [Parameter] public string FilePath;

        public void Execute(IFullContext context) { Melmedex.Framework.HostApplication.Current.Save(FilePath); }
    }

    [Command("Open", Exposure = ExposureLevel.Public)]
    public partial class OpenProjectCommand : ICommand
    {
        [Parameter] public string FilePath;

        public void Execute(IFullContext context) { Melmedex.Framework.HostApplication.Current.Open(FilePath); }
    }
}
