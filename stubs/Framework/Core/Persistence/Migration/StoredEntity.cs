// Host stand-in: reads the entity type of a stored data object: its storage is an "Object" whose sub-name is "container/type:name".
using Melmedex.Core.DataModel;

namespace Melmedex.Core.Persistence.Migration
{
    internal static class StoredEntity
    {
        internal static bool IsObject(IStorageObjectWriter storage) { return storage.Name == "Object" && storage.SubName != null && storage.SubName.Contains("/"); }

        internal static string TypeOf(IStorageObjectWriter storage)
        {
            string afterContainer = storage.SubName.Substring(storage.SubName.IndexOf('/') + 1);
            int colon = afterContainer.IndexOf(':');
            return colon < 0 ? afterContainer : afterContainer.Substring(0, colon);
        }
    }
}
