// Host stand-in: the legacy-database migration add-in: add-ins register a callback and query files through its
// Manager, which is null when that add-in is not loaded.
using System;
using System.Collections.Generic;

namespace Melmedex.WBDBMigrate
{
    public class Addin
    {
        public static MigrationManager Manager { get; set; } = new MigrationManager();
    }

    public class MigrationManager
    {
        private readonly List<Melmedex.WBDBMigrate.Manager.ResumeWBDBDelegate> Callbacks = new List<Melmedex.WBDBMigrate.Manager.ResumeWBDBDelegate>();
        public void RegisterCallback(Melmedex.WBDBMigrate.Manager.ResumeWBDBDelegate callback) { Callbacks.Add(callback); }
        public void UnregisterCallback(Melmedex.WBDBMigrate.Manager.ResumeWBDBDelegate callback) { Callbacks.Remove(callback); }
        public IList<Melmedex.WBDBMigrate.DataModel.WBFile> GetFilesByExtension(ref Melmedex.WBDBMigrate.DataModel.WBDB wbdb, string extension, bool unmigratedOnly)
        {
            var list = new List<Melmedex.WBDBMigrate.DataModel.WBFile>();
            foreach (var file in wbdb.Files)
                if (file.Path.EndsWith(extension, StringComparison.OrdinalIgnoreCase) && (!unmigratedOnly || !file.MigrationInformation.IsMigrated)) list.Add(file);
            return list;
        }
    }
}
