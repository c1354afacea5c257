// Host stand-in: the host command that points a registered file at a new path.
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataSpecs;

namespace Melmedex.Core.FileManagement.Commands
{
    [Command("SetFilePath", Exposure = ExposureLevel.Public)]
    public partial class SetFilePathCommand : ICommand
    {
        [Parameter] public DataReference FileReference;
        [Parameter] public string FilePath;

        public void Execute(IFullContext context) { context.Project.SetProperty(FileReference, "Location", FilePath); }

        public static CommandAsyncResult InvokeAsync(IProtectedContext context, DataReference FileReference, string FilePath)
        {
            return context.InvokeAsync(new SetFilePathCommand { FileReference = FileReference, FilePath = FilePath });
        }

        public static void InvokeAndWait(IProtectedContext context, DataReference FileReference, string FilePath)
        {
            InvokeAsync(context, FileReference, FilePath).Wait();
        }
    }
}
