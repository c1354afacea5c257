// Host stand-in: a stored property value handed to a migration's conversion.
namespace Melmedex.Core.Persistence.Migration
{
    public partial class EntityPropertyValueMigrationInfo
    {
        public EntityPropertyValueMigrationInfo(string propertyName, string propertyValue) { PropertyName = propertyName; PropertyValue = propertyValue; }
        public string PropertyName { get; private set; }
        public string PropertyValue { get; private set; }
    }
}
