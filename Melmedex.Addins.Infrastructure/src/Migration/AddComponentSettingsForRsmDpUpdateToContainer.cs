using Melmedex.Addins.Infrastructure.Solving.Utilities;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.ProjectSchematic.Data;

namespace Melmedex.Addins.Infrastructure.Migration
{
    /// <summary>
    /// This class performs a migration on project files that were created before 14.0 to add the
    /// ComponentSettingsForRsmDpUpdate data object to the container.
    /// </summary>
    public class AddComponentSettingsForRsmDpUpdateToContainer : AddNewContainerSingletonDataObjectToContainerPostMigrationHandler<ComponentSettingsForRsmDpUpdateEntity>
    {
        /// <summary>
        /// Adds the settings object to containers of this type through the base handler.
        /// </summary>
        public AddComponentSettingsForRsmDpUpdateToContainer(string containerType)
            : base(containerType)
        {
        }

        protected override void CreateDataObject(IFullContext context, DataObjectContainer dataObjectContainer)
        {
            // Called for containers that the base class decides need the object.
            ComponentSettingsForRsmDpUpdateHelpers.CreateNewInstance(dataObjectContainer);
        }
    }
}
