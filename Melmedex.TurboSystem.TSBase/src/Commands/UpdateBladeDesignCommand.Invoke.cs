using System.CodeDom.Compiler;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;

// Invoke members written in the shape of the generated ones: the build's generator also writes an
// Invoker class, which this class already has in its own file.
namespace Melmedex.TurboSystem.TSBase.Commands
{
    public partial class UpdateBladeDesignCommand
    {
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(IProtectedContext context, DataContainerReference Container)
        {
            var command = new UpdateBladeDesignCommand { Container = Container };
            context.InvokeAsync(command).Wait();
        }
    }
}
