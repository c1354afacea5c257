// Host stand-in: which add-in migrated a legacy file, and how.
using System;
using System.Collections.Generic;

namespace Melmedex.WBDBMigrate.DataModel
{
    public class MigrationInformation
    {
        public bool IsMigrated { get; set; }
        public string AddinWhoMigrated { get; set; }
        public MigrationStatus Status { get; set; }
        public List<Melmedex.Core.DataModel.DataReference> SystemsCreatedByAddin { get; } = new List<Melmedex.Core.DataModel.DataReference>();
    }
}
