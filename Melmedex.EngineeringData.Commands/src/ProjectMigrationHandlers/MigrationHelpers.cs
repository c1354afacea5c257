/*
 * Extension helpers for project migrations. They find persisted data objects inside container
 * storage, dump storage to an XML string, and convert persistent ids to and from their
 * "$$"-prefixed string form.
 */
using Melmedex.Core.DataModel;
using Melmedex.Core.Persistence;
using Melmedex.Core.Persistence.Migration;
using Melmedex.Utilities;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace Melmedex.EngineeringData.Commands.ProjectMigrationHandlers
{
    public static class MigrationHelpers
    {
        private const string PersistedReferenceTag = @"$$";

        /// <summary>
        /// Tries the persistence helper first, and ToList materializes its result so that failures
        /// during enumeration land in the catch. If the helper finds nothing, a single sub-object
        /// named objectTypeName is used instead. Returns true only when the out collection is
        /// non-empty.
        /// </summary>
        public static bool TryGetDataObjectsByType(this IStorageObjectWriter containerStorage, string objectTypeName, out IEnumerable<IStorageObjectWriter> objectColl)
        {
            objectColl = null;

            try
            {
                objectColl = ProjectPersistDataHelper.GetDataObjectsByType(containerStorage, objectTypeName).ToList();
                if (!objectColl.Any())
                {
                    MethodResult<IStorageObjectWriter> methodResult = containerStorage.TryReadSubObjectForWrites(objectTypeName);
                    if (methodResult.Success)
                    {
                        objectColl = new List<IStorageObjectWriter>() { methodResult.ResultObject };
                    }
                }
                return objectColl.Any();
            }
            catch (Exception)
            {
                // If the helper throws, falls back to scanning only the direct child objects whose
                // Name equals the type name.
                var result = new List<IStorageObjectWriter>();
                foreach (IStorageObjectWriter storageObjectWriter in containerStorage.Objects)
                {
                    if (storageObjectWriter.Name == objectTypeName)
                    {
                        result.Add(storageObjectWriter);
                    }
                }
                objectColl = result;
                return objectColl.Any();
            }
        }

        /// <summary>
        /// Returns the first object whose SubName equals objectName, so later duplicates are
        /// ignored. The out value stays null when nothing matches.
        /// </summary>
        public static bool TryGetDataObjectsByTypeAndName(this IStorageObjectWriter containerStorage, string objectTypeName, string objectName, out IStorageObjectWriter objectWithName)
        {
            objectWithName = null;
            if (containerStorage.TryGetDataObjectsByType(objectTypeName, out IEnumerable<IStorageObjectWriter> resultColl))
            {
                foreach (IStorageObjectWriter objectWriter in resultColl)
                {
                    if (objectWriter.SubName == objectName)
                    {
                        objectWithName = objectWriter;
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Invokes a non-public instance method of XmlStorageObject on storage, so storage must be
        /// of that type. Any failure is rethrown wrapped in a general Exception, including the
        /// method not being found or storage being another type.
        /// </summary>
        public static string ConvertStorageToXML(this IStorageObjectWriter storage)
        {
            try
            {
                // The method used here is not public, so it is reached through reflection.
                return typeof(XmlStorageObject).GetMethod("WriteObjectToXmlString", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(storage, null) as string;
            }
            catch(Exception ex)
            {
                throw new Exception("Contact the FW if the method wasn't found.", ex);
            }
        }

        // Helper methods used in reading in data and for transferring data between New and Old DataIdentifier structures
        public static string ConvertToPersistentString(this PersistentDataId persistentDataId)
        {
            // Example: an id whose Id is 42 becomes "$$42".
            return PersistedReferenceTag + persistentDataId.Id;
        }

        public static PersistentDataId ConvertPersistentStringToPersistentDataId(string persistentPersistentDataId)
        {
            if (string.IsNullOrEmpty(persistentPersistentDataId))
            {
                return null;
            }
            // Removes every "$$" in the string, not only a leading one, so "$$42" gives back an id
            // of "42". Null or empty input gives null.
            return new PersistentDataId(persistentPersistentDataId.Replace(PersistedReferenceTag, ""));
        }

        public static DataIdentifier GetDataIdentifier(this MigrationManager migrationManager, PersistentDataId persistentDataId)
        {
            // Looks up the unbound data reference for the id and returns its DataIdentifier.
            return migrationManager.GetUnboundDataReference(persistentDataId).DataIdentifier;
        }
    }
}
