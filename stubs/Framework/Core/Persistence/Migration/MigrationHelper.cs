// Host stand-in: helpers of migration handlers working on a stored container.
using System;
using Melmedex.Core.DataModel;

namespace Melmedex.Core.Persistence.Migration
{
    public static class MigrationHelper
    {
        /// <summary>Adds a stored data object of the given class, with default values, to a stored container.</summary>
        public static void AddNewDataObject(Type type, string name, IStorageObjectWriter containerStorage)
        {
            var identifier = new DataIdentifier(containerStorage.SubName, DataEntityAttribute.GetTypeName(type), name);
            var objectStorage = containerStorage.ReadSubObjectForWrites("Object", identifier.ToString());
            objectStorage.WriteString("class-type", type.AssemblyQualifiedName);
            objectStorage.WriteString("object-name", name);
        }
    }
}
