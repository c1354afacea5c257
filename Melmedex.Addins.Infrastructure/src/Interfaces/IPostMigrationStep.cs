using Melmedex.Core.Addins;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.Persistence;

namespace Melmedex.Addins.Infrastructure.Interfaces
{
    /// <summary>
    /// Represents a post migration step that an addin needs to implement.
    /// </summary>
    public interface IPostMigrationStep
    {
        /// <summary>
        /// Perform the migration step.
        /// </summary>
        /// <param name="context">The persistence context.</param>
        /// <param name="scope">The scope to deserialize in.</param>
        /// <param name="persistableAddin">The persistable addin.</param>
        /// <param name="containerKey">The container key to restore.</param>
        void Migrate(PersistenceContext context, PersistenceScope scope, PersistableAddinBase persistableAddin, ContainerKey containerKey);
    }
}
