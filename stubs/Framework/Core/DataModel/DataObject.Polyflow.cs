// Host stand-in: members part 003 calls.
using System.Reflection;
using Melmedex.Core.DataSpecs;

namespace Melmedex.Core.DataModel.DataObjects
{
    public abstract partial class DataObject
    {
        TypeSpec _typeSpec;

        /// <summary>Raised by OnPropertiesModified when users change properties.</summary>
        public event PropertiesModifiedHandler PropertiesModified;

        public void OnPropertiesModified(params string[] propNames)
        {
            if (PropertiesModified != null)
                PropertiesModified(this, propNames, propNames, new System.Collections.Generic.Dictionary<string, SpecUsage>(), new System.Collections.Generic.Dictionary<string, SpecUsage>(), true);
        }

        /// <summary>The specs of this object's [Spec] members, one set per object so it can edit them
        /// (option lists of string-array and enum members).</summary>
        public TypeSpec TypeSpec
        {
            get
            {
                if (_typeSpec != null) return _typeSpec;
                _typeSpec = new TypeSpec(TypeString);
                foreach (var member in GetSpecMembers())
                {
                    var spec = member.GetCustomAttribute<SpecAttribute>(true);
                    var type = member is FieldInfo ? ((FieldInfo)member).FieldType : ((PropertyInfo)member).PropertyType;
                    DataSpec dataSpec = type.IsEnum || type == typeof(string[])
                        ? new OptionSpec(member.Name, type) { OptionLabels = spec.OptionLabels, Default = spec.Default, Options = type.IsEnum ? System.Enum.GetNames(type) : null }
                        : new DataSpec(member.Name, type);
                    dataSpec.Label = spec.Label; dataSpec.Exposure = spec.Exposure; dataSpec.Access = spec.Access; dataSpec.Usage = spec.Usage;
                    _typeSpec.AddMember(dataSpec);
                }
                return _typeSpec;
            }
        }
    }
}
