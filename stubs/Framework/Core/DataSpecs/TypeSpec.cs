// Host stand-in: the specification of a data entity type: its members.
using System.Collections.Generic;

namespace Melmedex.Core.DataSpecs
{
    public partial class TypeSpec
    {
        private readonly Dictionary<string, DataSpec> members = new Dictionary<string, DataSpec>();

        public TypeSpec(string typeName) { TypeName = typeName; }
        public string TypeName { get; private set; }
        public void AddMember(DataSpec spec) { members[spec.Name] = spec; }
        public bool HasMember(string name) { return members.ContainsKey(name); }
        public DataSpec GetMember(string name) { return members[name]; }
        public IEnumerable<DataSpec> Members { get { return members.Values; } }
    }
}
