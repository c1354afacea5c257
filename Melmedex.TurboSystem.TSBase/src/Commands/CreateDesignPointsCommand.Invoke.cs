using System.CodeDom.Compiler;
using System.Collections.Generic;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.ProgressMonitoring;

// Invoke members written in the shape of the generated ones: the build's generator also writes an
// Invoker class, which this class already has in its own file.
namespace Melmedex.TurboSystem.TSBase.Commands
{
    public partial class CreateDesignPointsCommand
    {
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static List<DataReference> InvokeAndWait(IProtectedContext context, int NumberOfPoints, bool Exported, bool Retained)
        {
            var command = new CreateDesignPointsCommand { NumberOfPoints = NumberOfPoints, Exported = Exported, Retained = Retained, CreatedEntities = new Output<List<DataReference>>() };
            context.InvokeAsync(command).Wait();
            return command.CreatedEntities.Get();
        }
    }
}
