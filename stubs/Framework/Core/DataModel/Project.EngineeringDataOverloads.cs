// Host stand-in: members part 002 calls.
using System;

namespace Melmedex.Core.DataModel.ProjectSystem
{
    public partial class Project
    {
        public object GetDataReference(PersistentDataId id) { return GetPersistedDataReference(id); }
        public DataReference GetDataReference(DataIdentifier id) { return TryBind(new DataReference(id)) == null ? null : new DataReference(id); }
        public void RemoveContainer(DataContainerReference reference, Melmedex.Core.Commands.IQueryContext context) { RemoveContainer(reference); }
    }
}
