// Host stand-in: an opened legacy project database being migrated.
using System;
using System.Collections.Generic;

namespace Melmedex.WBDBMigrate.DataModel
{
    public class WBDB
    {
        public List<WBFile> Files { get; } = new List<WBFile>();
        public List<WBFile> FileList { get { return Files; } }
        public List<WBProjectItem> ProjectItems { get; } = new List<WBProjectItem>();
        public Melmedex.WBDBMigrate.Parameters.ParameterMigration ParameterMigration { get; } = new Melmedex.WBDBMigrate.Parameters.ParameterMigration();
    }
}
