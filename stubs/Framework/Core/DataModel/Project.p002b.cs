// Host stand-in: members part 002 calls.
using System;

namespace Melmedex.Core.DataModel.ProjectSystem
{
    public partial class Project
    {
        public object GetDataReference(PersistentDataId id) { return GetPersistedDataReference(id); }
    }
}
