/*
 * Reports how many materials an engineering-data container's library holds, as a read-only,
 * non-persistent spec value. The count is recomputed from the owning container on each property
 * refresh.
 */
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.Units;
using Melmedex.EngineeringData.Utilities.Locking;

namespace Melmedex.EngineeringData.Commands
{
    [DataEntity(EntityType)]
    public class EDContainerPropertyDataObject : DataObject
    {
        public const string EntityType = "EngineeringDataContainerProperty";

        EDContainer _container;
        
        [Spec(Label = "Number of Materials", Exposure = ExposureLevel.Basic, Access = SpecAccess.ReadOnly, IsPersistent = false)]
        public int NumberOfMaterials;

        public EDContainerPropertyDataObject(string name, EDContainer owningContainer) : base(name, owningContainer, false)
        {
            _container = owningContainer;
        }

        /// <inheritdoc />
        protected override void RefreshPropertyValues()
        {
            // The count is assigned before base.RefreshPropertyValues is called.
            NumberOfMaterials = this._container.Library.GetMaterials().Count;
            base.RefreshPropertyValues();
        }
    }
}
