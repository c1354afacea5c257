/*
 * Removes every parameter from a Polyflow setup container by querying the parameter names and then
 * deleting them one at a time with the DeleteParameter command.
 */
using Melmedex.Core.Commands;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataModel.DataObjects;
using System.Linq;

namespace Melmedex.Polyflow
{
    /// <summary>
    /// Delete All (input) Parameters of the Setup container
    /// </summary>
    [Command(Namespace="Polyflow", Exposure=ExposureLevel.Protected)]
    [DataContainerMethodForJournaling("Melmedex.Polyflow.Addin:PolyflowSetup", "DeleteAllParameters")]
    public partial class DeleteAllParameters
    {
        /// <summary>
        /// Input : Polyflow setup container
        /// </summary>
        [Parameter]
        public DataContainerReference SetupContainer;
      
        public void Execute(IFullContext context)
        {
            // The names are copied into an array before the loop starts, so the deletions run over
            // a fixed list. If the query returns no keys, nothing is deleted.
            string[] pNames = GetParametersQuery.InvokeAndWait(context, SetupContainer).Keys.ToArray();
            foreach (string pName in pNames)
                DeleteParameter.InvokeAndWait(context, SetupContainer, pName);
        }
    }

}
