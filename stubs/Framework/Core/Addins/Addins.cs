// Host stand-in: the add-in base classes and the context the host hands an add-in when it loads it.
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.FileManagement;
using Melmedex.Core.Persistence;
using Melmedex.ProjectSchematic;

namespace Melmedex.Core.Addins
{
    public abstract partial class AddinBase
    {
        public virtual void Load(AddinLoadContext context) { }
        public virtual void Unload(AddinUnloadContext context) { }
    }

    public abstract partial class PersistableAddinBase : AddinBase
    {
        public virtual void Save(IStorageObjectWriter storage, PersistenceContext context, PersistenceScope scope) { }
        public virtual void Load(IStorageObjectReader storage, PersistenceContext context, PersistenceScope scope) { }
        public virtual void Clear(PersistenceContext context, PersistenceScope scope) { }
        public virtual void Migrate(PersistenceContext context, PersistenceScope scope) { }
        public virtual PersistenceScope GetContainerPersistenceScope(string containerType) { return PersistenceScope.Addin; }
        public virtual IDataContainer CreateContainer(string containerType) { return null; }
        public virtual void OnContainerLoad(IDataContainer container, DataContainerReference reference, PersistenceContext context) { }
    }

    public partial class AddinLoadContext
    {
        public AddinLoadContext(CommandManager commandManager, TemplateRepository templates, FileTypeRepository fileTypes, MigrationManager migrations)
        {
            CommandManager = commandManager;
            TemplateRepository = templates;
            FileTypeRepository = fileTypes;
            MigrationManager = migrations;
        }

        public CommandManager CommandManager { get; private set; }
        public TemplateRepository TemplateRepository { get; private set; }
        public FileTypeRepository FileTypeRepository { get; private set; }
        public MigrationManager MigrationManager { get; private set; }
    }

    public partial class AddinUnloadContext
    {
        public AddinUnloadContext(CommandManager commandManager) { CommandManager = commandManager; }
        public CommandManager CommandManager { get; private set; }
    }
}
