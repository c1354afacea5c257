// Host stand-in: moves the stored containers of one type to another persistence scope. The stand-in keeps
// every container in the project file whatever its scope, so nothing in the stored project changes.
namespace Melmedex.Core.Persistence.Migration
{
    public class ContainerPersistenceScopeMigrationHandler : MigrationHandlerBase
    {
        public ContainerPersistenceScopeMigrationHandler(string fullyQualifiedHandlerName, string description, PersistenceScope newScope, string containerType)
            : base(fullyQualifiedHandlerName, description, PersistenceScope.Project)
        {
            NewScope = newScope;
            ContainerType = containerType;
        }

        public PersistenceScope NewScope { get; private set; }
        public string ContainerType { get; private set; }
    }
}
