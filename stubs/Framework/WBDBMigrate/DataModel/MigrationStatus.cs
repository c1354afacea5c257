// Host stand-in: the outcome of migrating a legacy file.
using System;

namespace Melmedex.WBDBMigrate.DataModel
{
    public enum MigrationStatus { NotMigrated, Migrated, Failed, Error }
}
