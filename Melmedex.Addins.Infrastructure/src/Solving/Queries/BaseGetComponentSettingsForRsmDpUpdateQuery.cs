using System;
using System.Collections.Generic;
using System.Linq;
using Melmedex.Core;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.Locale;
using Melmedex.ProjectSchematic.Data;
using Melmedex.Utilities;

namespace Melmedex.Addins.Infrastructure.Solving.Queries
{
    /// <summary>
    /// The query gets the component settings for RSM dp update.
    /// </summary>
    public abstract class BaseGetComponentSettingsForRsmDpUpdateQuery : IQuery
    {
        /// <summary>
        /// The name of this query.
        /// </summary>
        public const string QueryName = "GetComponentSettingsForRsmDpUpdate";

        /// <summary>
        /// The Data container method name.
        /// </summary>
        public const string DataContainerMethodName = "GetComponentSettingsForRsmDpUpdate";

        /// <summary>
        /// The container. 
        /// </summary>
        [Parameter]
        public DataContainerReference Container { get; set; }

        /// <summary>
        /// The object containing ComponentSettingsForRsmDpUpdate DataEntity. 
        /// </summary>
        [Parameter(IsReturnValue = true)]
        public Output<DataReference> DataEntity { get; set; }

        #region GetComponentSettingsForRsmDpUpdateDataReference

        /// <summary>
        /// Returns the component settings for RSM dp update the given context
        /// </summary>
        /// <param name="context">IQueryContext for this RsmDpUpdateSettings singleton.</param>
        /// <param name="container">The DataContainerReference containing this RsmDpUpdateSettings singleton.</param>
        /// <returns><see cref="DataReference"/> to the object containing ComponentSettingsForRsmDpUpdate DataEntity.</returns>
        public static DataReference GetComponentSettingsForRsmDpUpdateDataReference(IExecutionContext context,
            DataContainerReference container)
        {
            // Passes the default entity name, so this overload looks up entities of the type
            // "ComponentSettingsForRsmDpUpdate" by name through the project rather than by CLR
            // type.
            return GetComponentSettingsForRsmDpUpdateDataReference(context, container, "ComponentSettingsForRsmDpUpdate");
        }

        /// <summary>
        /// Returns the component settings for RSM dp update the given context
        /// </summary>
        /// <param name="context">IQueryContext for this RsmDpUpdateSettings singleton.</param>
        /// <param name="container">The DataContainerReference containing this RsmDpUpdateSettings singleton.</param>
        /// <param name="entityName">The name of the entity for the data reference.</param>
        /// <returns><see cref="DataReference"/> to the object containing ComponentSettingsForRsmDpUpdate DataEntity.</returns>
        public static DataReference GetComponentSettingsForRsmDpUpdateDataReference(IExecutionContext context,
            DataContainerReference container, string entityName)
        {
            if (context == null)
            {
                throw new ArgumentNullException("context");
            }
            if (container == null)
            {
                throw new ArgumentNullException("container");
            }
            // The lookup goes through the project's data references, so the container only needs
            // to be referenced, not loaded. The entity name is both the lookup key and the name
            // shown in the error when no match or several matches are found.
            return GetSingleComponentSettingsForRsmDpUpdate(context.Project.GetDataReferencesByType(container, entityName),
                container.Name, entityName);
        }

        /// <summary>
        /// Returns the component settings for RSM dp update the given context
        /// </summary>
        /// <param name="context">IQueryContext for this RsmDpUpdateSettings singleton.</param>
        /// <param name="container">The DataObjectContainer that this query will find the data reference in</param>
        /// <param name="entityName">The type of the entity for the data reference.</param>
        /// <returns><see cref="DataReference"/> to the object containing ComponentSettingsForRsmDpUpdate DataEntity.</returns>        
        public static DataReference GetComponentSettingsForRsmDpUpdateDataReference(IQueryContext context,
                            DataObjectContainer container, string entityName)
        {
            // Any exception from the single-entity check surfaces here before GetDataReference is
            // called, so this never returns null.
            return GetComponentSettingsForRsmDpUpdateDataObject(context, container, entityName).GetDataReference();
        }

        /// <summary>
        /// Returns the component settings for RSM dp update the given context
        /// </summary>
        /// <param name="context">IQueryContext for this RsmDpUpdateSettings singleton.</param>
        /// <param name="container">The DataObjectContainer that this query will find the data reference in</param>
        /// <returns><see cref="DataReference"/> to the object containing ComponentSettingsForRsmDpUpdate DataEntity.</returns>        
        public static DataReference GetComponentSettingsForRsmDpUpdateDataReference(IQueryContext context,
                    DataObjectContainer container)
        {
            // Same as the overload above with the default entity name, which here only affects the
            // error message text.
            return GetComponentSettingsForRsmDpUpdateDataObject(context, container, "ComponentSettingsForRsmDpUpdate").GetDataReference();
        }

        /// <summary>
        /// Returns the Component settings for RSM dp update data object.
        /// </summary>
        /// <param name="context">IQueryContext for this RsmDpUpdateSettings singleton.</param>
        /// <param name="container">The DataObjectContainer that this query will find the data reference in</param>
        /// <returns><see cref="ComponentSettingsForRsmDpUpdateEntity"/> </returns>
        public static ComponentSettingsForRsmDpUpdateEntity GetComponentSettingsForRsmDpUpdateDataObject(IQueryContext context,
            DataObjectContainer container)
        {
            return GetComponentSettingsForRsmDpUpdateDataObject(context, container, "ComponentSettingsForRsmDpUpdate");
        }

        /// <summary>
        /// Returns the Component settings for RSM dp update data object.
        /// </summary>
        /// <param name="context">IQueryContext for this RsmDpUpdateSettings singleton.</param>
        /// <param name="container">The DataObjectContainer that this query will find the data reference in</param>
        /// <param name="entityName">The type of the entity for the data reference.</param>
        /// <returns><see cref="ComponentSettingsForRsmDpUpdateEntity"/> </returns>
        public static ComponentSettingsForRsmDpUpdateEntity GetComponentSettingsForRsmDpUpdateDataObject(IQueryContext context,
            DataObjectContainer container, string entityName)
        {
            if (context == null)
            {
                throw new ArgumentNullException("context");
            }
            if (container == null)
            {
                throw new ArgumentNullException("container");
            }
            // The lookup is by CLR type; entityName is not used to filter, only to word the error
            // raised when the count is not exactly one.
            var objectCollection = container.GetDataObjectsByType<ComponentSettingsForRsmDpUpdateEntity>();
            // Throws when there are zero or several matches, so callers can rely on a non-null
            // result.
            return GetSingleComponentSettingsForRsmDpUpdate(objectCollection, container.Name, entityName);
        }

        /// <summary>
        /// Returns the ComponentSettingsForRsmDpUpdateEntity from the given data containe or null if it does not exist.
        /// </summary>
        /// <param name="container">The container in which the solution settings are stored</param>
        /// <returns>The ComponentSettingsForRsmDpUpdateEntity or null.</returns>
        public static ComponentSettingsForRsmDpUpdateEntity GetComponentSettingsForRsmDpUpdateFromContainer(
            DataObjectContainer container)
        {
            // Unlike the other lookups, this one checks neither argument, so a null container
            // fails on this call instead of with ArgumentNullException.
            var settingsCollection = container.GetDataObjectsByType<ComponentSettingsForRsmDpUpdateEntity>();
            // A missing collection is treated the same as an empty one: null is returned instead
            // of an error.
            if (settingsCollection == null)
            {
                return null;
            }
            var settingsCollectionCount = settingsCollection.Count();
            // Only duplicates are an error here. Absence is allowed, so callers that can cope with
            // no settings should use this method rather than the throwing lookups.
            if (settingsCollectionCount > 1)
            {
                throw new InvalidOperationException(Message.Format("Expected 1 ComponentSettingsForRsmDpUpdate, but {0} were found", settingsCollectionCount));
            }

            // Exactly one entity is returned as is; zero entities fall through to null.
            if (settingsCollectionCount == 1)
            {
                return settingsCollection.First();
            }
            return null;
        }
        #endregion

        #region IQuery Members

        /// <summary>
        /// Executes the query.
        /// </summary>
        /// <param name="context">IQueryContext for this RsmDpUpdateSettings singleton.</param>
        public void Execute(IQueryContext context)
        {
            if (context == null)
            {
                throw new ArgumentNullException("context");
            }
            if (Container == null)
            {
                throw new InvalidOperationException("Container can not be null");
            }
            // Acquire the lock on the container.
            using (context.ContainerReadLock(Container))
            {
                // The lookup runs inside the read lock so the container cannot change between
                // counting the entities and taking the first one.
                DataEntity.Set(GetComponentSettingsForRsmDpUpdateDataReference(context, Container));
            }
        }

        /// <summary>
        /// Enforces the singleton rule shared by every lookup in this class: exactly one entity,
        /// otherwise InvalidOperationException.
        /// </summary>
        private static T GetSingleComponentSettingsForRsmDpUpdate<T>(IEnumerable<T> objectCollection, 
                                            string containerName, string entityName)
        {
            // A null collection and an empty collection get the same error. The sequence may be
            // enumerated up to three times, so a lazy source is evaluated again on each call to
            // Count and First.
            if (objectCollection == null || objectCollection.Count() == 0)
            {
                throw new InvalidOperationException(Message.Format("{0} does does not contain the required entity type {1}.", containerName, entityName));
            }
            // Two or more entities mean the container is inconsistent; the entity is never chosen
            // arbitrarily.
            if (objectCollection.Count() > 1)
            {
                throw new InvalidOperationException("Expected 1 " + entityName + ", but found " + objectCollection.Count());
            }
            return objectCollection.First();
        }

        #endregion
    }
}
