// Host stand-in: the legacy-database migration manager: add-ins register a callback and query files.
using System;
using System.Collections.Generic;

namespace Melmedex.WBDBMigrate.Addin
{
    public static class Manager
    {
        private static readonly List<Melmedex.WBDBMigrate.Manager.ResumeWBDBDelegate> Callbacks = new List<Melmedex.WBDBMigrate.Manager.ResumeWBDBDelegate>();
        public static void RegisterCallback(Melmedex.WBDBMigrate.Manager.ResumeWBDBDelegate callback) { Callbacks.Add(callback); }
        public static void UnregisterCallback(Melmedex.WBDBMigrate.Manager.ResumeWBDBDelegate callback) { Callbacks.Remove(callback); }
        public static IList<Melmedex.WBDBMigrate.DataModel.WBFile> GetFilesByExtension(ref Melmedex.WBDBMigrate.DataModel.WBDB wbdb, string extension, bool unmigratedOnly)
        {
            var list = new List<Melmedex.WBDBMigrate.DataModel.WBFile>();
            foreach (var file in wbdb.Files)
                if (file.Path.EndsWith(extension, StringComparison.OrdinalIgnoreCase) && (!unmigratedOnly || !file.MigrationInformation.IsMigrated)) list.Add(file);
            return list;
        }
    }
}
