// Host stand-in: imports a file by the import command its file type names (the command gets the file as FilePath).
using System;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataSpecs;

namespace Melmedex.Core.FileManagement.Commands
{
    [Command("ImportFile", Exposure = ExposureLevel.Public)]
    public partial class ImportFileCommand : ICommand
    {
        [Parameter] public string FilePath;
        [Parameter] public DataReference FileType;

        public void Execute(IFullContext context)
        {
            Type import = context.Project.Bind<FileTypeEntity>(FileType).ImportCommand;
            if (import == null) throw new InvalidOperationException(string.Format("The file type {0} has no import command.", FileType.Name));
            var command = Activator.CreateInstance(import, true);
            CommandManager.SetValue(Melmedex.Core.DataModel.DataObjects.DataObject.FindMember(import, "FilePath"), command, FilePath);
            context.InvokeAsync(command).Wait();
        }

        public static void InvokeAndWait(IProtectedContext context, string FilePath, DataReference FileType)
        {
            context.InvokeAsync(new ImportFileCommand { FilePath = FilePath, FileType = FileType }).Wait();
        }
    }
}
