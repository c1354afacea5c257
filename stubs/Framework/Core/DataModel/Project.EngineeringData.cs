// Host stand-in: members part 002 calls.
namespace Melmedex.Core.DataModel.ProjectSystem
{
    public partial class Project
    {
        public DataReference GetPersistedDataReference(PersistentDataId id) { DataReference r; return TryGetPersistedDataReference(id, out r) ? r : null; }
        public void ResetTrackingSignificantData(DataContainerReference container) { }
    }
}
