// Host stand-in: the specs of the [Spec] members of a data entity, one set per data object so it can edit its options.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace Melmedex.Core.DataSpecs
{
    public class TypeSpec
    {
        readonly Dictionary<string, MemberSpec> _members = new Dictionary<string, MemberSpec>();

        public TypeSpec() { }

        /// <summary>The specs of every [Spec] field and property of type.</summary>
        public TypeSpec(Type type)
        {
            foreach (var m in type.GetMembers(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance)
                                  .Where(m => m is FieldInfo || m is PropertyInfo))
            {
                var spec = m.GetCustomAttribute<SpecAttribute>(true);
                if (spec == null) continue;
                Type memberType = m is FieldInfo ? ((FieldInfo)m).FieldType : ((PropertyInfo)m).PropertyType;
                MemberSpec ms = memberType.IsEnum || memberType == typeof(string[]) ? new OptionSpec { OptionLabels = spec.OptionLabels }
                              : memberType == typeof(string) ? new StringSpec() : new MemberSpec();
                ms.Name = m.Name; ms.Usage = spec.Usage; ms.Access = spec.Access; ms.Exposure = spec.Exposure;
                ms.Label = spec.Label; ms.Default = spec.Default;
                if (memberType.IsEnum) ((OptionSpec)ms).Options = Enum.GetNames(memberType);
                _members[m.Name] = ms;
            }
        }

        public MemberSpec GetMember(string name)
        {
            MemberSpec spec;
            return _members.TryGetValue(name, out spec) ? spec : null;
        }

        public IEnumerable<MemberSpec> Members { get { return _members.Values; } }
    }
}
