using Melmedex.Core;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.Locale;
using Melmedex.JobManager.Data;
using Melmedex.Utilities;
using System;
using System.Collections.Generic;
using System.Linq;


namespace Melmedex.Addins.Infrastructure.Solving.Queries
{
    /// <summary>
    /// The query gets the solution settings.
    /// </summary>
    public abstract class BaseGetComponentSolveSettingsQuery : IQuery
    {
        /// <summary>
        /// The name of this query.
        /// </summary>
        public const string QueryName = "GetSolutionSettings";

        /// <summary>
        /// The Data container method name.
        /// </summary>
        public const string DataContainerMethodName = "GetSolutionSettings";

        /// <summary>
        /// The container. 
        /// </summary>
        [Parameter]
        public DataContainerReference Container { get; set; }

        /// <summary>
        /// The object containing the ComponentSolveSettings DataEntity. 
        /// </summary>
        [Parameter(IsReturnValue = true)]
        public Output<DataReference> DataEntity { get; set; }

        #region GetComponentSolveSettingsDataReference

        /// <summary>
        /// Returns Melmedex solution settings for the given context
        /// </summary>
        /// <param name="context">IQueryContext for this ComponentSolveSettings rule object.</param>
        /// <param name="container">The DataContainerReference containing this ComponentSolveSettings singleton.</param>
        /// <returns><see cref="DataReference"/> to the object containing the ComponentSolveSettings DataEntity.</returns>
        public static DataReference GetComponentSolveSettingsDataReference(IExecutionContext context,
            DataContainerReference container)
        {
            if (context == null)
            {
                throw new ArgumentNullException("context");
            }
            if (container == null)
            {
                throw new ArgumentNullException("container");
            }
            // The entity name "ComponentSolveSettingsForAddin" is hard-coded here and in the error
            // message of GetSingleComponentSolveSettings, so the two must be changed together.
            return GetSingleComponentSolveSettings(context.Project.GetDataReferencesByType(container, "ComponentSolveSettingsForAddin"),
                container.Name);
        }

        /// <summary>
        /// Returns Melmedex solution settings for the given query context
        /// </summary>
        /// <param name="context">IQueryContext for this ComponentSolveSettings rule object.</param>
        /// <param name="container">The DataObjectContainer that this query will find the ComponentSolveSettings in</param>
        /// <returns><see cref="DataReference"/> to the object containing ComponentSolveSettings DataEntity.</returns>        
        public static DataReference GetComponentSolveSettingsDataReference(IQueryContext context,
                    DataObjectContainer container)
        {
            // A failed single-entity check throws before GetDataReference is called, so this never
            // returns null.
            return GetComponentSolveSettingsDataObject(context, container).GetDataReference();
        }

        /// <summary>
        /// Returns the Component solution settings data object.
        /// </summary>
        /// <param name="context">IQueryContext for this ComponentSolveSettings rule object.</param>
        /// <param name="container">The DataObjectContainer that this query will find the ComponentSolveSettings in</param>
        /// <returns><see cref="ComponentSolveSettingsEntity"/> </returns>
        public static ComponentSolveSettingsEntity GetComponentSolveSettingsDataObject(IQueryContext context,
            DataObjectContainer container)
        {
            if (context == null)
            {
                throw new ArgumentNullException("context");
            }
            if (container == null)
            {
                throw new ArgumentNullException("container");
            }
            // Matches by CLR type, whereas the IExecutionContext overload matches by the entity
            // name string; both go through the same count check.
            var objectCollection = container.GetDataObjectsByType<ComponentSolveSettingsEntity>();
            return GetSingleComponentSolveSettings(objectCollection, container.Name);
        }

        /// <summary>
        /// Returns the Component solution settings data object for the current container.
        /// </summary>
        /// <param name="container">The DataObjectContainer that this query will find the ComponentSolveSettings in</param>
        /// <returns><see cref="ComponentSolveSettingsEntity"/> </returns>
        public static ComponentSolveSettingsEntity GetComponentSolveSettingsDataObject(
            DataObjectContainer container)
        {
            // Uses the ambient query context, so this overload only works where CurrentContext is
            // set.
            return GetComponentSolveSettingsDataObject(CurrentContext.AsQueryContext, container);
        }

        /// <summary>
        /// Returns the Component solution settings data object for the current container.
        /// </summary>
        /// <param name="containerReference">The DataContainerReference that this query will find the ComponentSolveSettings in</param>
        /// <param name="containerKey">key to the container</param>
        /// <returns><see cref="ComponentSolveSettingsEntity"/> </returns>
        public static ComponentSolveSettingsEntity GetComponentSolveSettingsDataObject(DataContainerReference containerReference,
            ContainerKey containerKey)
        {
            // The cast assumes the resolved container object is a DataObjectContainer; any other
            // type throws InvalidCastException before the lookup starts.
            return GetComponentSolveSettingsDataObject((DataObjectContainer)CurrentContext.AsQueryContext.Project.GetContainerObject(containerReference, containerKey));
        }
        #endregion

        #region IQuery Members

        /// <summary>
        /// Executes the query.
        /// </summary>
        /// <param name="context">IQueryContext for the ComponentSolveSettings rule object.</param>
        public virtual void Execute(IQueryContext context)
        {
            // Execute is virtual here, unlike the sibling queries, so a derived query can change
            // how the settings are resolved.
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
                // The result is produced under the read lock so the entity count cannot change
                // while it is checked.
                DataEntity.Set(GetComponentSolveSettingsDataReference(context, Container));
            }
        }

        /// <summary>
        /// Requires exactly one settings entity: none or a null collection gives a "does not
        /// contain" error, and more than one gives a count error.
        /// </summary>
        private static T GetSingleComponentSolveSettings<T>(IEnumerable<T> componentSolveSettingsCollection, string containerName)
        {
            // The collection may be enumerated several times; each Count call re-enumerates a lazy
            // source.
            if (componentSolveSettingsCollection == null || componentSolveSettingsCollection.Count() == 0)
            {
                throw new InvalidOperationException(Message.Format("{0} does does not contain the required entity type {1}.", containerName, "ComponentSolveSettingsForAddin"));
            }
            if (componentSolveSettingsCollection.Count() > 1)
            {
                throw new InvalidOperationException("Expected 1 ComponentSolveSettingsEntity, but found " + componentSolveSettingsCollection.Count());
            }
            return componentSolveSettingsCollection.First();
        }
        #endregion
    }
}
