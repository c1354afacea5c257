using System.CodeDom.Compiler;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel.ProjectSystem;

// Invoke members written in the shape of the generated ones: the build's generator also writes an
// Invoker class, which this class already has in its own file.
namespace Melmedex.TurboSystem.TSBase.Commands
{
    public partial class ImportBladeGenCaseCommand
    {
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static string[] InvokeAndWait(DataContainerReference Container, string FilePath)
        {
            var command = new ImportBladeGenCaseCommand { Container = Container, FilePath = FilePath, BladerowNames = new Output<string[]>() };
            CurrentContext.AsCommandContext.InvokeAsync(command).Wait();
            return command.BladerowNames.Get();
        }

        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static string[] InvokeAndWait(IProtectedContext context, DataContainerReference Container, string FilePath)
        {
            var command = new ImportBladeGenCaseCommand { Container = Container, FilePath = FilePath, BladerowNames = new Output<string[]>() };
            context.InvokeAsync(command).Wait();
            return command.BladerowNames.Get();
        }
    }
}
