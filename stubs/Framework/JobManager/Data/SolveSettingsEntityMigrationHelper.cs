// Host stand-in: turns a stored solution settings object into a component solve settings object of the given entity type.
using Melmedex.Core.Persistence;

namespace Melmedex.JobManager.Data
{
    public static partial class SolveSettingsEntityMigrationHelper
    {
        public static void Migrate(IStorageObjectWriter storage, string newEntityType)
        {
            var update = storage.TryReadString("UpdateOption");
            if (!update.Success) storage.WriteString("UpdateOption", JobRunMode.Foreground.ToString());
        }
    }
}
