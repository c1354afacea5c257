/*
 * Tags a named entry in an engineering-data container with an EngineeringDataType that is set at
 * construction and read back through Category.
 */
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.Units;
using Melmedex.EngineeringData.Utilities;

namespace Melmedex.EngineeringData.Commands
{
    [DataEntity(EntityType)]
    public class EngineeringDataCategoryDataObject : DataObject
    {
        public const string EntityType = "EngineeringDataCategory";
        
        /// <summary>
        /// Because the field is internal, other code in this assembly can change it, while Category
        /// only reads it.
        /// </summary>
        internal EngineeringDataType _type;

        public EngineeringDataCategoryDataObject(string name, EDContainer owningContainer, EngineeringDataType type)
            : base(name, owningContainer, false)
        {
            _type = type;
        }

        public EngineeringDataType Category
        {
            get
            {
                return _type;
            }
        }
    }
}
