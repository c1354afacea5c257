using System.CodeDom.Compiler;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;

// Invoke members written in the shape of the generated ones: the build's generator also writes an
// Invoker class, which this class already has in its own file.
namespace Melmedex.TurboSystem.TSBase.Commands
{
    public partial class CreateBladeDesignFromVistaToolsCommand
    {
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static DataContainerReference InvokeAndWait(IProtectedContext context, DataContainerReference Container)
        {
            var command = new CreateBladeDesignFromVistaToolsCommand { Container = Container, bgContainer = new Output<DataContainerReference>() };
            context.InvokeAsync(command).Wait();
            return command.bgContainer.Get();
        }
    }
}
