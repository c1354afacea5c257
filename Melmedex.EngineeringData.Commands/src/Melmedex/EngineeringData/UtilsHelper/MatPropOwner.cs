/*
 * Uses reflection to find which property of an object holds a material, a material property or a
 * material property data, and returns that property's name, its value and a tag for its kind. Find
 * builds the result, and the caller reads Owner to learn which kind was matched.
 */
using System.Reflection;

namespace Melmedex.EngineeringData.UtilsHelper
{
    public enum MatObjOwner
    {
        Undefined, Material, MatProperty, MatPropertyData
    }
    public class MatPropOwner
    {
        private string _nameOfReferencingProperty;
        private object _referencedObject;

        public string NameOfReferencingProperty
        {
            get
            {
                return _nameOfReferencingProperty;
            }
        }

        public object ReferencedObject
        {
            get
            {
                return _referencedObject;
            }
        }
        public MatObjOwner Owner { get; set; }
        /// <summary>
        /// Owner starts as Undefined; Find sets it right after construction.
        /// </summary>
        public MatPropOwner(string nameOfReferencingProperty, object referencedObject)
        {
            this._nameOfReferencingProperty = nameOfReferencingProperty;
            this._referencedObject = referencedObject;
            Owner = MatObjOwner.Undefined;
        }

        public static MatPropOwner Find(object propertyObj, PropertyInfo[] propertyInfoArray)
        {
            MatPropOwner tempOwner;
            // Properties are tested in array order and the first matching value wins; null comes
            // back if none match, including for an empty array.
            foreach (PropertyInfo propInfo in propertyInfoArray)
            {
                object value = propInfo.GetValue(propertyObj, null);
                string valueName = propInfo.Name;

                // Material is tested first, so a value implementing several of these interfaces is
                // tagged Material.
                if (value is Melmedex.EngineeringData.Material.IMaterial)
                {
                    tempOwner = new MatPropOwner(valueName, value);
                    tempOwner.Owner = MatObjOwner.Material;
                    return tempOwner;
                }
                else if (value is Melmedex.EngineeringData.Material.IMaterialProperty)
                {
                    tempOwner = new MatPropOwner(valueName, value);
                    tempOwner.Owner = MatObjOwner.MatProperty;
                    return tempOwner;
                }
                else if (value is Melmedex.EngineeringData.Material.IMaterialPropertyData)
                {
                    tempOwner = new MatPropOwner(valueName, value);
                    tempOwner.Owner = MatObjOwner.MatPropertyData;
                    return tempOwner;
                }
            }
            return null;
        }
    }
}
