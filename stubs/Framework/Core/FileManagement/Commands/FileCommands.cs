// Host stand-in: the host's file registration commands.
using System;
using System.IO;
using System.Linq;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataSpecs;

namespace Melmedex.Core.FileManagement.Commands
{
    /// <summary>Registers a file with the project (again the same reference for a file already registered).</summary>
    [Command("RegisterFile", Exposure = ExposureLevel.Public)]
    public partial class RegisterFileCommand : ICommand
    {
        [Parameter] public string FilePath;
        [Parameter(IsOptional = true)] public DataContainerReference Container;
        [Parameter(IsOptional = true)] public DataReference FileType;
        [Parameter(IsReturnValue = true)] public Output<DataReference> File;

        public void Execute(IFullContext context)
        {
            if (string.IsNullOrEmpty(FilePath)) throw new ArgumentException("FilePath is empty.");
            var file = FileRegistry.Find(context.Project, FilePath)
                ?? new FileReference(Path.GetFileName(FilePath), FileRegistry.Container(context.Project, FileManager.FilesContainer))
                   { Location = Path.GetFullPath(FilePath), FileName = Path.GetFileName(FilePath) };
            if (FileType != null) file.FileType = FileType;
            if (Container != null && !file.AssociatedContainers.Contains(Container)) file.AssociatedContainers.Add(Container);
            File.Set(file.GetDataReference());
        }

        public static DataReference InvokeAndWait(IProtectedContext context, string FilePath)
        {
            return InvokeAndWait(context, FilePath, null, null);
        }

        public static DataReference InvokeAndWait(IProtectedContext context, string FilePath, DataContainerReference Container, DataReference FileType)
        {
            var command = new RegisterFileCommand { FilePath = FilePath, Container = Container, FileType = FileType };
            context.InvokeAsync(command).Wait();
            return command.File.Get();
        }
    }

    [Command("AssociateFileWithContainer", Exposure = ExposureLevel.Public)]
    public partial class AssociateFileWithContainerCommand : ICommand
    {
        [Parameter] public DataReference FileReference;
        [Parameter] public DataContainerReference Container;

        public void Execute(IFullContext context)
        {
            var file = context.Project.Bind<FileReference>(FileReference);
            if (!file.AssociatedContainers.Contains(Container)) file.AssociatedContainers.Add(Container);
        }

        public static CommandAsyncResult InvokeAsync(IProtectedContext context, DataReference FileReference, DataContainerReference Container)
        {
            return context.InvokeAsync(new AssociateFileWithContainerCommand { FileReference = FileReference, Container = Container });
        }

        public static void InvokeAndWait(IProtectedContext context, DataReference FileReference, DataContainerReference Container)
        {
            InvokeAsync(context, FileReference, Container).Wait();
        }
    }

    [Command("DisassociateFileWithContainer", Exposure = ExposureLevel.Public)]
    public partial class DisassociateFileWithContainerCommand : ICommand
    {
        [Parameter] public DataReference FileReference;
        [Parameter] public DataContainerReference Container;

        public void Execute(IFullContext context)
        {
            var file = context.Project.TryBind<FileReference>(FileReference);
            if (file != null) file.AssociatedContainers.Remove(Container);
        }

        public static void InvokeAndWait(IProtectedContext context, DataReference FileReference, DataContainerReference Container)
        {
            context.InvokeAsync(new DisassociateFileWithContainerCommand { FileReference = FileReference, Container = Container }).Wait();
        }
    }

    /// <summary>Removes a file from the registry, and from the disk if asked.</summary>
    [Command("UnregisterFile", Exposure = ExposureLevel.Public)]
    public partial class UnregisterFileCommand : ICommand
    {
        [Parameter] public DataReference FileReference;
        [Parameter(IsOptional = true)] public bool DeleteFile;
        [Parameter(IsOptional = true)] public bool Force;

        public void Execute(IFullContext context)
        {
            var file = context.Project.TryBind<FileReference>(FileReference);
            if (file == null) return;
            if (DeleteFile && System.IO.File.Exists(file.Location)) System.IO.File.Delete(file.Location);
            file.Container.DeleteDataObject(file);
        }

        public static void InvokeAndWait(IProtectedContext context, DataReference FileReference, bool DeleteFile)
        {
            InvokeAndWait(context, FileReference, DeleteFile, false);
        }

        public static void InvokeAndWait(IProtectedContext context, DataReference FileReference, bool DeleteFile, bool Force)
        {
            context.InvokeAsync(new UnregisterFileCommand { FileReference = FileReference, DeleteFile = DeleteFile, Force = Force }).Wait();
        }
    }
}
