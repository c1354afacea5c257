using Melmedex.Core.Commands;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataModel;
using Melmedex.Core.ProgressMonitoring;

namespace Melmedex.Polyflow
{
    /// <summary>
    /// Returns the PolyflowMesh object stored in the Polyflow Setup component.
    /// </summary>
    [DataContainerMethodForJournaling("Melmedex.Polyflow.Addin:PolyflowSetup", "GetPolyflowMesh")]
    [Query("GetPolyflowMesh", Namespace = "Polyflow", 
    Exposure = Core.DataSpecs.ExposureLevel.Public)]
    public class GetPolyflowMeshQuery : IQuery
    {
        /// <summary>
        /// Data Container for a Polyflow Setup component.
        /// </summary>
        [Parameter]
        public DataContainerReference Container;
        /// <summary>
        /// The PolyflowMesh object stored in the Polyflow Setup component.
        /// </summary>
        [Parameter(IsReturnValue = true)]
        public Output<DataReference> Entity;

        /// <summary>
        /// Mirrors the PolydataRc query, but this one is exposed publicly instead of only through
        /// the remote scripting interface.
        /// </summary>
        public void Execute(IQueryContext context)
        {
            // The direct cast throws if the stored object is not a PolyflowMesh.
            PolyflowMesh polyflowMesh = (PolyflowMesh)Utilities.GetPolyflowMshObject(Container, context);
            // No mesh found leaves Entity unset; nothing is thrown.
            if (polyflowMesh != null) {
                Entity.Set(polyflowMesh.GetDataReference());
            }
        }
    }
}
