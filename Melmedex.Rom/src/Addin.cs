/*
 * Connects the ROM add-in to the host. On load it reads translations, registers every command in
 * this assembly, registers the file types and standard handlers, and then subscribes to the global
 * events. On unload it undoes the event and command registrations. The persistence overrides only
 * defer to the base class, while container scope, creation and load handling are passed on to
 * Containers, so the host's container lifecycle for this add-in runs through that helper.
 */
using System.Reflection;

using Melmedex.Core.Addins;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.Locale;
using Melmedex.Core.Persistence;

using Melmedex.Rom.Utilities;

namespace Melmedex.Rom
{
    internal class Addin : PersistableAddinBase
    {
        public override void Load(AddinLoadContext context)
        {
            TranslationFile.LoadTranslation(@"Addins/ROM");
            context.CommandManager.RegisterAllFromAssembly(Assembly.GetExecutingAssembly());
            FileTypes.RegisterFileTypes(context.FileTypeRepository);
            StandardHandlers.Register();
            GlobalEvents.ConnectEvents();
        }

        public override void Unload(AddinUnloadContext context)
        {
            // Events are detached before the commands are removed, which is the reverse of the
            // order Load used to add them.
            GlobalEvents.DisconnectEvents();
            context.CommandManager.UnregisterAllFromAssembly(Assembly.GetExecutingAssembly());
        }

        public override void Save(IStorageObjectWriter storage, PersistenceContext context, PersistenceScope scope)
        {
            base.Save(storage, context, scope);
        }

        public override void Clear(PersistenceContext context, PersistenceScope scope)
        {
            base.Clear(context, scope);
        }

        public override void Load(IStorageObjectReader storage, PersistenceContext context, PersistenceScope scope)
        {
            base.Load(storage, context, scope);
        }

        public override PersistenceScope GetContainerPersistenceScope(string containerType)
        {
            return Containers.GetPersistenceScope(containerType);
        }

        public override IDataContainer CreateContainer(string containerType)
        {
            return Containers.CreateContainer(containerType);
        }

        public override void OnContainerLoad(IDataContainer container, DataContainerReference reference, PersistenceContext context)
        {
            Containers.OnContainerLoad(container, reference, context);
        }
    }
}
