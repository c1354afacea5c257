/*
 * A file request that, once fulfilled, passes itself to the solver system handler for its system
 * id so the handler can take up the new mesh.
 */
using Melmedex.Core.Commands;
using Melmedex.Rom.DataObjects;
using Melmedex.Utilities;
using Newtonsoft.Json.Linq;
using Melmedex.Core.DataSpecs;

namespace Melmedex.Rom.Communication
{
    [TypeSpec
    ]
    public class MeshRequest : FileRequest
    {
        // Needed for serialization
        protected MeshRequest()
        {
        }

        internal MeshRequest(string systemId, string configurationFileName, string outputName) : base(systemId, configurationFileName, outputName)
        {
        }

        public override void SignalFulfilled(IFullContext context)
        {
            // The handler is looked up by SystemId on every signal rather than held in a field.
            SolverSystemHandlerDataObject.GetSolverSystemHandler(context, SystemId).OnNewMesh(context, this);
        }
    }
}
