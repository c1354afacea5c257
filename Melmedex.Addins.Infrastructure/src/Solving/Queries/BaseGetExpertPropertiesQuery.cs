using System;
using System.Collections.Generic;
using System.Linq;
using Melmedex.Addins.Infrastructure.Solving.Data;
using Melmedex.Core;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.Locale;
using Melmedex.Utilities;

namespace Melmedex.Addins.Infrastructure.Solving.Queries
{
    /// <summary>
    /// The query gets the expert properties.
    /// </summary>
    public abstract class BaseGetExpertPropertiesQuery : IQuery
    {
        /// <summary>
        /// The name of this query.
        /// </summary>
        public const string QueryName = "GetExpertProperties";

        /// <summary>
        /// The Data container method name.
        /// </summary>
        public const string DataContainerMethodName = "GetExpertProperties";

        /// <summary>
        /// The container. 
        /// </summary>
        [Parameter]
        public DataContainerReference Container { get; set; }

        /// <summary>
        /// The object containing ExpertProperties DataEntity. 
        /// </summary>
        [Parameter(IsReturnValue = true)]
        public Output<DataReference> DataEntity { get; set; }
        #region GetExpertPropertiesDataReference

        /// <summary>
        /// Returns ExpertProperties for the given context
        /// </summary>
        /// <param name="context">IQueryContext for this ExpertProperties rule object.</param>
        /// <param name="container">The DataContainerReference containing this ExpertProperties singleton.</param>
        /// <returns><see cref="DataReference"/> to the object containing ExpertProperties DataEntity.</returns>
        public static DataReference GetExpertPropertiesDataReference(IExecutionContext context,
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
            // Looks up entities by the type name "ExpertProperties" through project data
            // references; the same literal appears in the error messages, so keep them in step.
            return GetSingleExpertProperties(context.Project.GetDataReferencesByType(container, "ExpertProperties"),
                container.Name);
        }

        /// <summary>
        /// Returns ExpertProperties for the given query context
        /// </summary>
        /// <param name="context">IQueryContext for this ExpertProperties rule object.</param>
        /// <param name="container">The DataObjectContainer that this query will find the ExpertProperties in</param>
        /// <returns><see cref="DataReference"/> to the object containing ExpertProperties DataEntity.</returns>        
        public static DataReference GetExpertPropertiesDataReference(IQueryContext context,
            DataObjectContainer container)
        {
            // Throws rather than returning null when the container does not hold exactly one
            // ExpertProperties.
            return GetExpertPropertiesDataObject(context, container).GetDataReference();
        }

        /// <summary>
        /// Returns the ExpertProperties data object.
        /// </summary>
        /// <param name="context">IQueryContext for this ExpertProperties rule object.</param>
        /// <param name="container">The DataObjectContainer that this query will find the ExpertProperties in</param>
        /// <returns><see cref="ExpertProperties"/> </returns>
        public static ExpertProperties GetExpertPropertiesDataObject(IQueryContext context,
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
            // Matches by CLR type; a derived type stored in the container would also be counted
            // toward the single-entity check.
            var expertPropertiesCollection = container.GetDataObjectsByType<ExpertProperties>();
            return GetSingleExpertProperties(expertPropertiesCollection, container.Name);
        }

        /// <summary>
        /// Returns the ExpertProperties from the given data containe or null if it does not exist.
        /// </summary>
        /// <param name="container">The container in which the solution settings are stored</param>
        /// <returns>The ExpertProperties or null.</returns>
        public static ExpertProperties GetExpertPropertiesFromContainer(
           DataObjectContainer container)
        {
            // Has no null check on container, so a null argument throws NullReferenceException
            // here rather than ArgumentNullException.
            var settingsCollection = container.GetDataObjectsByType<ExpertProperties>();
            // A missing collection means no ExpertProperties, and null is returned, matching the
            // zero-count case below.
            if (settingsCollection == null)
            {
                return null;
            }
            var settingsCollectionCount = settingsCollection.Count();
            // Only more than one entity is an error; zero entities is allowed and gives null.
            if (settingsCollectionCount > 1)
            {
                throw new InvalidOperationException(Message.Format("Expected 1 ExpertProperties, but {0} were found", settingsCollectionCount));
            }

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
        /// <param name="context">IQueryContext for the ExpertProperties rule object.</param>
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
                // Holds the container read lock while the single entity is found and its reference
                // is stored in the output.
                DataEntity.Set(GetExpertPropertiesDataReference(context, Container));
            }
        }

        /// <summary>
        /// The shared singleton check: zero, null or more than one entity throws
        /// InvalidOperationException; otherwise the only element is returned.
        /// </summary>
        private static T GetSingleExpertProperties<T>(IEnumerable<T> expertPropertiesCollection, string containerName)
        {
            // Count may be evaluated up to three times, which re-runs a lazy sequence each time.
            if (expertPropertiesCollection == null || expertPropertiesCollection.Count() == 0)
            {
                throw new InvalidOperationException(Message.Format("{0} does does not contain the required entity type {1}.", containerName, "ExpertProperties"));
            }
            if (expertPropertiesCollection.Count() > 1)
            {
                throw new InvalidOperationException("Expected 1 ExpertProperties, but found " + expertPropertiesCollection.Count());
            }
            return expertPropertiesCollection.First();
        }
        #endregion
    }
}
