// Host stand-in: a file of a legacy project database with its migration record.
using System;

namespace Melmedex.WBDBMigrate.DataModel
{
    public class WBFile
    {
        public WBFile(string path) { Path = path; }
        public string Path { get; private set; }
        public MigrationInformation MigrationInformation { get; } = new MigrationInformation();
    }
}
