/*
 * Manages this add-in's data containers. The only type that can be created is the registration
 * container, which persists at Workbench scope; every other type string is reported as Addin
 * scope. The shared Key is passed when a container is added and is used again to re-key containers
 * as they load, so both paths tag the containers the same way.
 */
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.Persistence;
using Melmedex.Rom.DataContainers;

namespace Melmedex.Rom.Utilities
{
    internal static class Containers
    {
        public const string ContainerNamespace = "Melmedex.Rom.Addin";

        public static readonly ContainerKey Key = new ContainerKey();

        public const string RegistrationContainerTypeString = @"Melmedex.Rom.Addin:RegistrationContainer";

        public static DataContainerReference AddContainer(IFullContext context, string type, string name)
        {
            return context.Project.AddContainer(CreateContainer(type), name, Key);
        }

        public static PersistenceScope GetPersistenceScope(string containerType)
        {
            if (containerType == RegistrationContainerTypeString)
            {
                return PersistenceScope.Workbench;
            }

            return PersistenceScope.Addin;
        }

        public static IDataContainer CreateContainer(string containerType)
        {
            if (containerType == RegistrationContainerTypeString)
            {
                return new RegistrationContainer(containerType);
            }

            // Any type other than the registration string fails here, with the type named in the
            // message.
            throw new System.Exception(@"Unknown container type " + containerType);
        }

        public static void OnContainerLoad(IDataContainer container, DataContainerReference reference, PersistenceContext context)
        {
            // Containers read back from storage get the same Key that AddContainer uses.
            context.ReKeyContainer(reference, Key);
        }

    }
}
