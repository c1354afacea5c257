// Host stand-in: the specification (members and their specs) of one data entity, as applicability changes it.
using System.Collections.Generic;
using Melmedex.Core.DataSpecs;

namespace Melmedex.Core.DataModel
{
    public partial class DataEntitySpec
    {
        private readonly Dictionary<string, DataSpec> members = new Dictionary<string, DataSpec>();

        public DataEntitySpec() { }

        public DataEntitySpec(IEnumerable<DataSpec> memberSpecs)
        {
            foreach (var spec in memberSpecs) members[spec.Name] = spec;
        }

        public bool HasMember(string name) { return members.ContainsKey(name); }

        public DataSpec GetMember(string name) { return members[name]; }

        public IEnumerable<DataSpec> Members { get { return members.Values; } }
    }
}
