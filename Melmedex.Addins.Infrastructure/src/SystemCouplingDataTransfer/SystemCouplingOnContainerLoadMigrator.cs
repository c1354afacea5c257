using Melmedex.Core.Persistence;
using Melmedex.Core.DataModel.DataObjects;

namespace Melmedex.Addins.Infrastructure.SystemCouplingDataTransfer
{
    /// <summary>
    /// Migrator class for migrating schematic components to support SC-SDT data transfer provided by this addin
    /// </summary>
    public static class SystemCouplingOnContainerLoadMigrator
    {
        /// <summary>
        /// Adds SystemCouplingDataTransferProvider to the given container
        /// </summary>
        /// <param name="context">Project persistence context</param>
        /// <param name="container">Project schematic container</param>
        public static void Migrate(PersistenceContext context, DataObjectContainer container)
        {
            // if container does not already has a SC-specific SC-SDT provider, add one (note: when such an object is not present, 
            // the SC-SDT components were not in the container when it was loaded)
            if (!container.GetDataObjectsByType<SystemCouplingDataTransferProvider.SystemCouplingSetupDataTransferProvider>().GetEnumerator().MoveNext())
            {
                // instantiate provider
                var provider = new SystemCouplingDataTransferProvider.SystemCouplingSetupDataTransferProvider("Setup Coupling Data");

                // lock container for write access and add pre-instantiated provider
                using (context.CommandContext.ContainerWriteLock(container.ContainerReference))
                {
                    // Added under the container's write lock; the check for an existing provider
                    // above runs outside the lock, so the add depends on nothing else adding one
                    // in between.
                    container.AddDataObject(provider);
                }
            }
        }
    }
}
