/*
 * ToolboxMaterialProperty describes one material property by name, definition method, behavior,
 * qualifier collection and two affix strings, plus a settable target list and meta-property
 * reference. The shorter constructors map a MaterialPropertyKey onto the full one, with affixes
 * defaulting to empty. Equality and hashing are based on the identity strings only, so instances
 * can be matched in lists or dictionaries.
 */
using System.Collections.Generic;
using Melmedex.Core.DataModel;
using Melmedex.EngineeringData.UtilsHelper;

namespace Melmedex.EngineeringData.Commands.Deportment
{
    public class ToolboxMaterialProperty
    {
        public const string EntityType = "DeportmentProperty";

        private DataReference _metaProperty;
        private string _name = string.Empty;
        private List<string> _target = new List<string>();
        private string _method = string.Empty;
        private string _behavior = string.Empty;
        private string _qualifierColl = string.Empty;
        private string _method_affix = string.Empty;
        private string _behavior_affix = string.Empty;


        public ToolboxMaterialProperty(string name, string defMethod, string defAffix, string behavior, string behAffix, string qualifierColl)
        {
            _name = name;
            _method = defMethod;
            _method_affix = defAffix;
            _behavior = behavior;
            _behavior_affix = behAffix;
            _qualifierColl = qualifierColl;
        }

        /// <summary>
        /// TypeName becomes the name and DefinitionMethod the method; Behavior and QualifierColl
        /// are copied across unchanged.
        /// </summary>
        public ToolboxMaterialProperty(MaterialPropertyKey materialPropertyKey,string defAffix,string behaviorAffix) 
            : this(materialPropertyKey.TypeName, materialPropertyKey.DefinitionMethod, defAffix, materialPropertyKey.Behavior, behaviorAffix,materialPropertyKey.QualifierColl)
        { 
        }

        public ToolboxMaterialProperty(MaterialPropertyKey materialPropertyKey)
            : this(materialPropertyKey,string.Empty,string.Empty)
        {
        }

        /// <summary>
        /// Equality compares name, method, method affix, behavior and behavior affix with ordinal,
        /// case-sensitive string comparison. QualifierColl, Target and MetaProperty are ignored, so
        /// two instances that differ only in qualifier collection are equal. An instance of a
        /// derived type also passes the type check.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj == null)
            {
                return false;
            }
            if (obj == this)
            {
                return true;
            }

            if (!(obj is ToolboxMaterialProperty))
            {
                return false;
            }

            if ((obj as ToolboxMaterialProperty)._name != this._name)
            {
                return false;
            }

            if ((obj as ToolboxMaterialProperty)._method != this._method)
            {
                return false;
            }

            if ((obj as ToolboxMaterialProperty)._method_affix != this._method_affix)
            {
                return false;
            }

            if ((obj as ToolboxMaterialProperty)._behavior != this._behavior)
            {
                return false;
            }

            if ((obj as ToolboxMaterialProperty)._behavior_affix != this._behavior_affix)
            {
                return false;
            }
            
            return true;
        }

        /// <summary>
        /// The hash is the length of the joined name, method and behavior. Equal instances share
        /// these fields, so their hashes match. For example, "E", "Fit" and "Iso" give
        /// "E::Fit::Iso", length 11. Affixes are not part of it, and unrelated properties with the
        /// same joined length share a bucket.
        /// </summary>
        public override int GetHashCode()
        {
            return (_name + "::" + _method + "::" + _behavior).Length;
        }

        /// <summary>
        /// Includes the qualifier collection but not the affixes, so two instances that are
        /// Equals-equal can still print differently.
        /// </summary>
        public override string ToString()
        {
            return _name + "::" + _method + "::" + _behavior + "::" + _qualifierColl;
        }

        public string Name
        {
            get { return _name; }
        }

        public List<string> Target
        {
            get
            {
                return _target;
            }
            set
            {
                _target = value;
            }
        }
        
        public string Method
        {
            get
            {
                return _method;
            }
        }

        public string MethodAffix
        {
            get { return _method_affix; }
        }

        public string BehaviorAffix
        {
            get { return _behavior_affix; }
        }

        public string Behavior
        {
            get
            {
                return _behavior;
            }
        }

        public DataReference MetaProperty
        {
            get { return _metaProperty; }
            set { _metaProperty = value; }
        }

        public string QualifierColl
        {
            get { return _qualifierColl; }
        }

    }
}
