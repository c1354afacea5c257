using System.Collections.Generic;
using System.IO;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataSpecs;
using Melmedex.CFX.Foundation.Data;
using Melmedex.TurboSystem.TSBase.Data;

namespace Melmedex.TurboSystem.TSBase.Commands
{
    /// <summary>
    /// Deletes BladeGen case files written into the TS folder of a Blade Design cell (the per-row
    /// files an ImportBladeGenCase left behind).
    /// </summary>
    [Command("DeleteBGDFilesCommand", Namespace = "CFX", Exposure = ExposureLevel.Developer)]
    public partial class DeleteBGDFilesCommand : ICommand
    {
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(IProtectedContext context, DataContainerReference Container, List<string> Filenames)
        {
            var cmd = new DeleteBGDFilesCommand(); cmd.Container = Container; cmd.Filenames = Filenames;
            context.InvokeAsync(cmd).Wait();
        }

        /// <summary>
        /// Container representing the Blade Design cell.
        /// </summary>
        [Parameter]
        public DataContainerReference Container;

        /// <summary>
        /// Names of the files, relative to the cell's TS folder.
        /// </summary>
        [Parameter]
        public List<string> Filenames;

        public void Execute(IFullContext context)
        {
            var geometry = EditCommandHelper.First<TurboGeometry>(context, Container);
            string directory;
            using (context.ContainerReadLock(Container))
            {
                directory = context.Project.FileManager.GetActiveAddinDirectoryPath(geometry.GetSystemID(context), "TS");
            }
            foreach (string name in Filenames)
            {
                string path = Path.Combine(directory, name);
                if (File.Exists(path))
                    File.Delete(path);
            }
        }
    }
}
