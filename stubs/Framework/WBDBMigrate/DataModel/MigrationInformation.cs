// Host stand-in: whether an add-in took over a legacy project file or item.
namespace Melmedex.WBDBMigrate.DataModel
{
    public class MigrationInformation
    {
        public bool IsMigrated { get; set; }
    }
}
