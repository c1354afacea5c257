using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataSpecs;
using System.Collections.Generic;

namespace Melmedex.Addins.Infrastructure.DataTransfer
{
    /// <summary>
    /// Global data entity holding a reference to input connections and the container references
    /// queued for removal; both specs are read-only.
    /// </summary>
    [DataEntity( IsGlobal = true )]
    public class ConnectionsDataObject : DataObject
    {
        public ConnectionsDataObject( string name, DataObjectContainer container )
            : base( name, container )
        { }

        [Spec( Default = null, Usage = SpecUsage.ReadOnly )]
        public DataReference InputConnections;

        [Spec( Usage = SpecUsage.ReadOnly )]
        public List<DataContainerReference> InputConnectionsToRemove;
    }
}
