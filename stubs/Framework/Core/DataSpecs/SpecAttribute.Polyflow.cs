// Host stand-in: members part 003 calls.
using System;

namespace Melmedex.Core.DataSpecs
{
    public partial class SpecAttribute
    {
        public bool IsMultiSelect { get; set; }
        public string DeprecatedAlias { get; set; }
    }
}
