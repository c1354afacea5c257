// Host stand-in: a file of a legacy project.
namespace Melmedex.WBDBMigrate.DataModel
{
    public class WBFile
    {
        public string Path { get; set; }
        public MigrationInformation MigrationInformation { get; } = new MigrationInformation();
    }
}
