// Host stand-in: members part 006 calls.
using System.Collections.Generic;

namespace Melmedex.Core.DataSpecs
{
    public partial class DataSpec
    {
        private readonly Dictionary<string, DataSpec> memberSpecs = new Dictionary<string, DataSpec>();

        public string Group { get; set; }
        /// <summary>The member specs of an entity's spec.</summary>
        public void AddMember(DataSpec spec) { memberSpecs[spec.Name] = spec; }
        public DataSpec GetMember(string name) { DataSpec spec; return memberSpecs.TryGetValue(name, out spec) ? spec : null; }
    }
}
