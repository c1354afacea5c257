using System;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.ProgressMonitoring;
using Melmedex.Polyflow;

namespace Melmedex.Polyflow
{
    [Command("ReleaseSolutionConnection", Namespace = "Polyflow", Exposure = Melmedex.Core.DataSpecs.ExposureLevel.Internal)]
    [DataEntityMethodForJournaling("Melmedex.Polyflow.Addin:PolyflowSolution", "PolyflowSolutionType", "ReleaseSolutionConnection")]
    public partial class ReleaseSolutionConnection : ICommand
    {
        /// <summary>
        /// DataReference to PolyflowPost object to which connection was created
        /// </summary>
        [Parameter] public DataReference Entity;

        /// <summary>
        /// Connectionkey created during the acquire connection command
        /// </summary>
        [Parameter] public Guid ConnectionKey;

        /// <summary>
        /// Release a data connection to Polyflow Solution
        /// </summary>
        void Melmedex.Core.Commands.ICommand.Execute(Melmedex.Core.Commands.IFullContext context)
        {
            Console.WriteLine("ReleaseSolutionConnection command called");
            Console.WriteLine("Entity.Type = " + Entity.Type);
            // Release must reach the same PolyflowPost that handed out the key, found the same way
            // through the entity's container.
            PolyflowPost polyflowPost = (PolyflowPost)Utilities.GetPolyflowPostObject(Entity.Container, context);
            // The key from the acquire command is passed back along with Entity.Type, even if
            // acquire used an explicit DataType instead.
            polyflowPost.ReleaseConnection(context, ConnectionKey, Entity.Type);
        }
    }
}
