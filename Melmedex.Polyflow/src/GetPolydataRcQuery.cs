using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;

namespace Melmedex.Polyflow
{
    /// <summary>
    /// Query that returns the PolydataRc object (as a data reference) stored in the Polyflow Setup container
    /// </summary>
    [DataContainerMethodForJournaling("Melmedex.Polyflow.Addin:PolyflowSetup", "GetPolydataPreference")]
    [Query("GetPolydataPreference",
    Namespace = "Polyflow",
    Exposure = Core.DataSpecs.ExposureLevel.RemoteScriptingApi,
    DeprecatedAlias = ("GetPolydataRc"))]
    public class GetPolydataRcQuery : IQuery
    {
        /// <summary>
        /// The owning container (a Polyflow Setup container)
        /// </summary>
        [Parameter]
        public DataContainerReference Container;
        /// <summary>
        /// Returns the data reference of the PolydataRc object stored in the Polyflow Setup container
        /// </summary>
        [Parameter(IsReturnValue = true)]
        public Output<DataReference> Entity;

        /// <summary>
        /// Runs the query against the given container and fills Entity only when a PolydataRc
        /// object is found, so callers must allow for an unset output.
        /// </summary>
        public void Execute(IQueryContext context)
        {
            // The lookup result is cast directly, so an object of another type makes this line
            // throw rather than return null.
            PolydataRc polydataRc = (PolydataRc)Utilities.GetPolydataRcObject(Container, context);
            // When the lookup yields null, Entity is left unset rather than set to an empty
            // reference.
            if (polydataRc != null)
            {
                Entity.Set(polydataRc.GetDataReference());
            }
        }
    }
}
