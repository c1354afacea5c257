// Host stand-in: members part 005 calls.
using System.Collections.Generic;
using Melmedex.Core.DataSpecs;

namespace Melmedex.ProjectSchematic.Data
{
    public partial class SystemEntity
    {
        /// <summary>Name/value notes an add-in keeps on a system (e.g. the turbo setup a flow system was made from).</summary>
        [Spec] public Dictionary<string, string> Attributes = new Dictionary<string, string>();
    }
}
