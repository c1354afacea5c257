using System;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.ProgressMonitoring;
using Melmedex.Core.DataModel.ProjectSystem;

namespace Melmedex.Polyflow
{
    [Command("StartDiagnosticsTool", Namespace = "Polyflow")]
    [DataContainerMethodForJournaling("Melmedex.Polyflow.Addin:PolyflowSolution", "StartDiagnosticsTool")]
    public partial class StartDiagnosticsTool : ICommand
    {
        /// <summary>
        /// Command argument giving the Polyflow Solution Container
        /// </summary>
         [Parameter]
        public DataContainerReference SolutionContainer;

       

        /// <summary>
        /// Starts Diagnostics tool (Polydiag) given a Polyflow Solution Container
        /// <example> 
        /// <code>
        ///     solution1.StartDiagnosticsTool()
        /// </code>
        ///     This command will launch the Diagnostics tool (Polydiag) of the selected Solution cell. 
        /// </example>
        /// </summary>
        public void Execute(IFullContext context)
        {
            // The cast fails rather than yielding null if the lookup returns an object of another
            // type; a null result only means no solution object exists for this container.
            PolyflowSolution solution = (PolyflowSolution) Utilities.GetPolyflowResObject(this.SolutionContainer, context);
            // With no solution object the command does nothing and reports no error, so a script
            // call on an empty solution cell silently succeeds.
            if (solution != null)
            {
                Console.WriteLine(" Starting solve.StartPolydiag ..");
                solution.StartPolydiag(context);
            }          
        }
    }

    
}
