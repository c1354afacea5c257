using System;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.ProgressMonitoring;
using Melmedex.Polyflow;

namespace Melmedex.Polyflow
{
    [Command("AcquireSolutionConnection", Namespace = "Polyflow", Exposure = Melmedex.Core.DataSpecs.ExposureLevel.Internal)]
    [DataEntityMethodForJournaling("Melmedex.Polyflow.Addin:PolyflowSolution", "PolyflowSolutionType", "AcquireSolutionConnection")]
    public partial class AcquireSolutionConnection : ICommand
    {
        /// <summary>
        /// DataReference to PolyflowPost object
        /// </summary>
        [Parameter] public DataReference Entity;


        /// <summary>
        /// Data type of the results we want (for Cfx results file, datatype is null) 
        /// (for polyflow pub file, datatype = PolyflowPub)
        /// </summary>
        [Parameter(IsOptional =true)] public string DataType;

        /// <summary>
        /// Connection Key Guid
        /// </summary>
        [Parameter(IsReturnValue = true, IsOptional = true)] public Output<Guid> ConnectionKey;

        /// <summary>
        /// Command to acquire connection to Polyflow Solution cell
        /// </summary>
        void Melmedex.Core.Commands.ICommand.Execute(Melmedex.Core.Commands.IFullContext context)
        {
            // Trace output goes to the console only; these three lines print the entity type and
            // requested data type and never change the result.
            Console.WriteLine("AcquireSolutionConnection command called");
            Console.WriteLine("Entity.Type = " + Entity.Type);
            Console.WriteLine("Data.Type = " + DataType);
            Guid connectionKey;
            // The post object is looked up from the entity's container, not the entity itself; the
            // cast assumes that container resolves to a PolyflowPost.
            PolyflowPost polyflowPost = (PolyflowPost)Utilities.GetPolyflowPostObject(Entity.Container, context);
            // A null or empty DataType falls back to the entity's own type, so omitting the
            // parameter and passing "" behave the same.
            if (string.IsNullOrEmpty(DataType))
                connectionKey = polyflowPost.AcquireConnection(context, Entity.Type);
            else
                connectionKey = polyflowPost.AcquireConnection(context, DataType);

            // ConnectionKey is optional, so the key is only written when the caller supplied an
            // output to receive it.
            Output.SetIfNotNull(ConnectionKey, connectionKey);
        }
    }
}
