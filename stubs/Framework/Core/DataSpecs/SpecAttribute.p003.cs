// Host stand-in: members part 003 calls.
using System;

namespace Melmedex.Core.DataSpecs
{
    public partial class SpecAttribute
    {
        public string[] OptionLabels { get; set; }
        public bool IsMultiSelect { get; set; }
        public Type SpecType { get; set; }
        public string DeprecatedAlias { get; set; }
    }
}
