// Host stand-in: removes a file from the project's registry (found by reference or path) and, if asked, from the disk.
using System.IO;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataSpecs;

namespace Melmedex.Core.FileManagement.Commands
{
    [Command("DeleteFile", Exposure = ExposureLevel.Internal)]
    public partial class DeleteFileCommand : ICommand
    {
        [Parameter(IsOptional = true)] public DataReference FileReference;
        [Parameter(IsOptional = true)] public string FilePath;
        [Parameter(IsOptional = true)] public bool DeleteFromDisk;
        [Parameter(IsOptional = true)] public bool Force;
        [Parameter(IsOptional = true)] public bool Recursive;

        public void Execute(IFullContext context)
        {
            var file = FileReference != null ? context.Project.TryBind<FileReference>(FileReference) : FileRegistry.Find(context.Project, FilePath);
            string path = file != null ? file.Location : FilePath;
            if (file != null) file.Container.DeleteDataObject(file);
            if (DeleteFromDisk && path != null && File.Exists(path)) File.Delete(path);
        }

        public static void InvokeAndWait(DataReference FileReference, string FilePath, bool DeleteFromDisk, bool Force, bool Recursive)
        {
            CurrentContext.AsCommandContext.InvokeAsync(new DeleteFileCommand { FileReference = FileReference, FilePath = FilePath, DeleteFromDisk = DeleteFromDisk, Force = Force, Recursive = Recursive }).Wait();
        }
    }
}
