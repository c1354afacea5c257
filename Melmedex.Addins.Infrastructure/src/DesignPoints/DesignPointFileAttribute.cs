using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Collections.ObjectModel;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.Commands;
using Melmedex.Core.FileManagement.Queries;

namespace Melmedex.Addins.Infrastructure.DesignPoints
{
    /// <summary>
    /// A data spec extension that can be attached to DataReference data spec items - fields, properties, and variations on
    /// collections of <see cref="DataReference" />.  MELMEDEX DesignXplorer addins can leverage this by providing calls to
    /// <see cref="DesignPointFileAttribute.DesignPointMapObject" /> in the appropriate places in their code, specifically whenever
    /// core data objects contained in the project are loaded or created.
    /// Reasons to provide specs this way include:
    /// * When the data type is actually a PropertyObject we have no way of intercepting loads on the class itself, so we can call this in the Input and Output property handlers
    /// * Even if the type were IPersistable, if the file past the core boundary, that processing will not occur and we need to target the specific type
    /// Once design point mapping has been performed on an object, other traits of the object do not change, so there is no need
    /// to support remapping.
    /// </summary>
    [AttributeUsage(AttributeTargets.All, Inherited = false, AllowMultiple = true)]
    public sealed class DesignPointFileAttribute : SpecExtensionAttribute
    {
        private bool designPointMap = true;
        /// <summary>True to map the object to your current design point, false otherwise
        /// Defaults to true.
        /// </summary>
        public bool DesignPointMap
        {
            get { return designPointMap; }
            set { designPointMap = value; }
        }

        private static List<Type> validTypes = new List<Type> (new Type [] { typeof (DataReference), typeof (DataReferenceSet), typeof (Dictionary<String, DataReference>), typeof (List<DataReference>) });

        /// <summary>
        /// This is the object type attribute - takes any data object and invokes the design point mapping query on the IQueryContext against paths in the object marked with the correct DesignPointFileAttribute.
        /// Only object references on DataReference or compatible collections of DataReference are supported.
        /// Subscribe to DesignPointChangedFilter events, then call this "design point mapping" method on all data in the project that was marked with the Design Point Mapping attribute.
        /// </summary>
        /// <param name="context">The memory context in which we are operating.</param>
        /// <param name="obj">The object to run design point mapping on.</param>
        /// <param name="targetDesignPointDirectoryName">The design point directory on which to map.</param>
        /// <param name="fileReferencesToRemap">A list of files we actually need to remap.  Useful for Archive partial update to remap UserFiles.  When null, all files are remapped.</param>
        public static void DesignPointMapObject (IFullContext context, DataObject obj, string targetDesignPointDirectoryName, ReadOnlyCollection<DataReference> fileReferencesToRemap)
        {
            // Reflection sees only public instance fields and properties, so non-public members
            // marked with the attribute are never mapped. A null obj throws NullReferenceException
            // here.
            Type type = obj.GetType();
            
            // Fields are remapped before properties, so a property that wraps a marked field maps
            // that field a second time.
            foreach (FieldInfo field in type.GetFields())
            {
                // AllowMultiple is true, so a member carrying the attribute twice with
                // DesignPointMap true is mapped twice.
                foreach (object attribute in field.GetCustomAttributes (true))
                {
                    DesignPointFileAttribute dpAttr = attribute as DesignPointFileAttribute;
                    // An attribute with DesignPointMap set to false leaves the member unchanged,
                    // as does a null value.
                    if (dpAttr != null && dpAttr.DesignPointMap)
                    {
                        Object value = field.GetValue(obj);
                        if (value != null)
                        {
                            // The mapped result is written back even when it equals the old value,
                            // so the member's type must accept the type MapValue returns.
                            field.SetValue(obj, MapValue(context, value, targetDesignPointDirectoryName, fileReferencesToRemap));
                        }
                    }
                }
            }

            foreach (PropertyInfo prop in type.GetProperties())
            {
                foreach (object attribute in prop.GetCustomAttributes (true))
                {
                    DesignPointFileAttribute dpAttr = attribute as DesignPointFileAttribute;
                    if (dpAttr != null && dpAttr.DesignPointMap)
                    {
                        Object value = prop.GetValue(obj, null);
                        if (value != null)
                        {
                            // A property that is not writable throws here. TestValidity checks for
                            // a public getter and setter first.
                            prop.SetValue(obj, MapValue(context, value, targetDesignPointDirectoryName, fileReferencesToRemap), null);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Determines if this field can be used.
        /// </summary>
        /// <param name="field">The field to test.</param>
        /// <returns>true if the field passed is legal, false otherwise.</returns>
        public static bool TestValidity(FieldInfo field)
        {
            // The field type must exactly match one of validTypes. A subclass or any other
            // collection type, such as IList of DataReference, fails the check.
            return validTypes.Contains(field.FieldType) && field.IsPublic;
        }

        // PropertyInfo can't support a read only property.
        public static bool TestValidity (PropertyInfo prop)
        {
            // Both accessors must be public, because DesignPointMapObject reads the value and then
            // writes it back.
            return validTypes.Contains (prop.PropertyType) && prop.CanRead && prop.CanWrite && prop.GetGetMethod() != null && prop.GetGetMethod().IsPublic && prop.GetSetMethod() != null && prop.GetSetMethod().IsPublic;
        }

        /// <summary>
        /// This returns new collections rather than changing the existing ones. Any other reference
        /// to the old list, set or dictionary still holds the unmapped references.
        /// </summary>
        private static Object MapValue (IFullContext context, Object objValue, string targetDesignPointDirectoryName, ReadOnlyCollection<DataReference> fileReferencesToRemap)
        {
            DataReference dataRefVal = objValue as DataReference;
            if (dataRefVal != null)
            {
                // The filter applies to a single DataReference and to each list, set and
                // dictionary entry when fileReferencesToRemap is given.
                if (fileReferencesToRemap != null && !fileReferencesToRemap.Contains(dataRefVal))
                {
                    // A reference outside the requested subset is returned as the same instance,
                    // so its value is unchanged.
                    return dataRefVal;
                }
                return GetDesignPointFileQuery.InvokeAndWait (context, dataRefVal, targetDesignPointDirectoryName);
            }

            List<DataReference> dataRefListVal  = objValue as List<DataReference>;
            if (dataRefListVal != null)
            {
                List<DataReference> newDataRefListVal = new List<DataReference> ();
                foreach (DataReference refVal in dataRefListVal)
                {
                    DataReference newRefVal = (fileReferencesToRemap != null && !fileReferencesToRemap.Contains(refVal)) ? refVal : GetDesignPointFileQuery.InvokeAndWait (context, refVal, targetDesignPointDirectoryName);
                    newDataRefListVal.Add (newRefVal);
                }
                return newDataRefListVal;
            }

            DataReferenceSet dataRefSetVal = objValue as DataReferenceSet;
            if (dataRefSetVal != null)
            {
                List<DataReference> newDataRefSetEntries = new List<DataReference>();
                foreach (DataReference refVal in dataRefSetVal)
                {
                    DataReference newRefVal = (fileReferencesToRemap != null && !fileReferencesToRemap.Contains(refVal)) ? refVal : GetDesignPointFileQuery.InvokeAndWait(context, refVal, targetDesignPointDirectoryName);
                    newDataRefSetEntries.Add(newRefVal);
                }
                // The result is rebuilt in the enumeration order of the original set.
                return new DataReferenceSet (newDataRefSetEntries);
            }

            Dictionary<String, DataReference> dataRefDictionaryVal = objValue as Dictionary<String, DataReference>;
            if (dataRefDictionaryVal != null)
            {
                Dictionary<String, DataReference> newDataRefDictionaryVal = new Dictionary<string, DataReference>();
                foreach (KeyValuePair<String, DataReference> refVal in dataRefDictionaryVal)
                {
                    // Keys are copied as they are, so the new dictionary has the same key set.
                    newDataRefDictionaryVal.Add (refVal.Key, (fileReferencesToRemap != null && !fileReferencesToRemap.Contains(refVal.Value)) ? refVal.Value : GetDesignPointFileQuery.InvokeAndWait(context, refVal.Value, targetDesignPointDirectoryName));
                }
                return newDataRefDictionaryVal;
            }
                        
            // A marked member of an unsupported type fails the whole mapping pass. Members already
            // processed stay remapped.
            throw new InvalidOperationException ("Cannot perform design point file mapping for data type " + objValue.GetType().ToString());
        }
    }
}
