// Host stand-in: a legacy project database read by the legacy-project import add-in.
using System.Collections.Generic;

namespace Melmedex.WBDBMigrate.DataModel
{
    public class WBDB
    {
        public List<WBFile> FileList { get; } = new List<WBFile>();
        public List<WBProjectItem> ProjectItems { get; } = new List<WBProjectItem>();
    }
}
