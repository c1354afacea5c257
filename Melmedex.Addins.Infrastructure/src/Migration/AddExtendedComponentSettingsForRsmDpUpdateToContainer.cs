/*
 * Moves component settings in a container from the older data object to the extended one. The base
 * handler calls the two overrides. CreateDataObject asks the helper for a new extended object in
 * the container. ReplaceDataObject copies three settings from the old object into it and then
 * deletes the old object from the container.
 */
using Melmedex.Addins.Infrastructure.Solving.Data;
using Melmedex.Addins.Infrastructure.Solving.Utilities;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.ProjectSchematic.Data;

namespace Melmedex.Addins.Infrastructure.Migration
{
    /// <summary>
    /// This class performs a migration on project files that were created before 14.0 to add the new "extended" data object
    /// </summary>
    public class AddExtendedComponentSettingsForRsmDpUpdateToContainer : ReplaceContainerSingletonDataObjectsPostMigrationHandler<ComponentSettingsForRsmDpUpdateEntity, ExtendedComponentSettingsForRsmDpUpdateEntity>
    {
        public AddExtendedComponentSettingsForRsmDpUpdateToContainer(string containerType)
            : base(containerType)
        {
        }

        protected override ExtendedComponentSettingsForRsmDpUpdateEntity CreateDataObject(IFullContext context, DataObjectContainer dataObjectContainer)
        {
            return ExtendedComponentSettingsForRsmDpUpdateHelpers.CreateNewInstance(dataObjectContainer);
        }

        protected override void ReplaceDataObject(IFullContext context, DataObjectContainer dataObjectContainer, ComponentSettingsForRsmDpUpdateEntity sourceObject, ExtendedComponentSettingsForRsmDpUpdateEntity targetObject)
        {
            // The values are copied before the source is deleted below. UseLimitOnNumberOfCores
            // and LimitOnNumberOfCores move together, so the core limit means the same in the new
            // object.
            targetObject.SerialOnly = sourceObject.SerialOnly;
            targetObject.UseLimitOnNumberOfCores = sourceObject.UseLimitOnNumberOfCores;
            targetObject.LimitOnNumberOfCores = sourceObject.LimitOnNumberOfCores;
            dataObjectContainer.DeleteDataObject(sourceObject);
        }
    }
}
