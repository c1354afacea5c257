/*
 * A post-migration step that, for every container of one container type, builds a TTarget through
 * the derived CreateDataObject. It then passes that object, with the container's first TSource, to
 * the derived ReplaceDataObject. Each derived call runs inside its own container write lock, so
 * the lock is released between creating and replacing. Derived classes supply only those two
 * methods; the container lookup, ordering and locking are done here.
 */
namespace Melmedex.Addins.Infrastructure.Migration
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    using Melmedex.Addins.Infrastructure.Interfaces;
    using Melmedex.Addins.Infrastructure.Utilities;
    using Melmedex.Core.Addins;
    using Melmedex.Core.Commands;
    using Melmedex.Core.DataModel;
    using Melmedex.Core.DataModel.DataObjects;
    using Melmedex.Core.DataModel.ProjectSystem;
    using Melmedex.Core.Persistence;
    using Melmedex.Utilities;

    public abstract class ReplaceContainerSingletonDataObjectsPostMigrationHandler<TSource, TTarget> : IPostMigrationStep
        where TSource : DataObject
        where TTarget : DataObject
    {
        private readonly string containerType;

        protected ReplaceContainerSingletonDataObjectsPostMigrationHandler(string containerType)
        {
            // A null or empty container type is rejected, with ArgumentNullException in both
            // cases.
            if (string.IsNullOrEmpty(containerType))
            {
                throw new ArgumentNullException("containerType");
            }

            this.containerType = containerType;
        }

        /// <summary>
        /// Scope and addin are not used; only the command context and the container key are passed
        /// on.
        /// </summary>
        public void Migrate(PersistenceContext context, PersistenceScope scope, PersistableAddinBase persistableAddin, ContainerKey containerKey)
        {
            this.Migrate(context.CommandContext, containerKey);
        }

        protected void Migrate(IFullContext context, ContainerKey containerKey)
        {
            // need one object per container for the singleton migration handler
            IEnumerable<DataObjectContainer> containerCollection =
            FunctionalOperations.MapWithTypeChange(
                new MapFunctionTypeChange<DataContainerReference, DataObjectContainer>(
                    cReference => (DataObjectContainer)context.Project.GetContainerObject(cReference, containerKey)),
                context.Project.GetContainersByType(this.containerType));
            MigrateContainerCollection(context, containerCollection);
        }

        protected void MigrateContainerCollection(
            Melmedex.Core.Commands.IFullContext context, IEnumerable<DataObjectContainer> containerCollection)
        {
            foreach (DataObjectContainer container in containerCollection)
            {
                // Arguments are evaluated left to right, so the first TSource is looked up before
                // the target is created. First throws InvalidOperationException when a container
                // holds no TSource, and any further TSource objects are left alone.
                CallDerivedReplaceDataObject(context, container, container.GetDataObjectsByType<TSource>().First(), CallDerivedCreateDataObject(context, container));
            }
        }


        /// <summary>
        /// Holds the write lock only for the creation; the replace step takes it again separately.
        /// </summary>
        private TTarget CallDerivedCreateDataObject(IFullContext context, DataObjectContainer dataObjectContainer)
        {
            using (context.ContainerWriteLock(dataObjectContainer.ContainerReference))
            {
                return this.CreateDataObject(context, dataObjectContainer);
            }
        }

        private void CallDerivedReplaceDataObject(
            IFullContext context, DataObjectContainer dataObjectContainer, TSource sourceObject, TTarget targetObject)
        {
            using (context.ContainerWriteLock(dataObjectContainer.ContainerReference))
            {
                this.ReplaceDataObject(context, dataObjectContainer, sourceObject, targetObject);
            }
        }

        protected abstract TTarget CreateDataObject(IFullContext context, DataObjectContainer dataObjectContainer);

        protected abstract void ReplaceDataObject(
            IFullContext context,
            DataObjectContainer dataObjectContainer,
            TSource sourceObject,
            TTarget targetObject);
    }
}
