// Host stand-in: an item of a legacy project and the application it belonged to.
namespace Melmedex.WBDBMigrate.DataModel
{
    public class WBProjectItem
    {
        public string AssociatedApplet { get; set; }
        public MigrationInformation MigrationInformation { get; } = new MigrationInformation();
    }
}
