// Host stand-in: members part 003 calls.
using System;
using Melmedex.Core.Addins;
using Melmedex.Core.Persistence;

namespace Melmedex.Framework
{
    public partial class HostApplication
    {
        /// <summary>Records the version of the add-in that saves the project (PersistedVersion when it is opened again).</summary>
        private static StorageObject WithVersion(StorageObject storage, PersistableAddinBase addin)
        {
            if (addin.Version != null) storage.WriteString("version", addin.Version.ToString());
            return storage;
        }

        /// <summary>The version of the add-in that saved the project; none when the project was saved without one (older).</summary>
        private static Version PersistedVersionOf(StorageObject storage)
        {
            Version version;
            return storage != null && Version.TryParse(storage.TryReadString("version"), out version) ? version : null;
        }
    }
}
