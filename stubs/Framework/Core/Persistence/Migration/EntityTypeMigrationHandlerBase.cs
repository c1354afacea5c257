// Host stand-in: the base of migration handlers that change the entity type of stored data objects.
namespace Melmedex.Core.Persistence.Migration
{
    public abstract class EntityTypeMigrationHandlerBase : MigrationHandlerBase
    {
        protected EntityTypeMigrationHandlerBase(string fullyQualifiedHandlerName, PersistenceScope scope) : base(fullyQualifiedHandlerName, scope) { }
    }
}
