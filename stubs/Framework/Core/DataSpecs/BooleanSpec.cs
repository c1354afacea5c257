// Host stand-in: the spec of a boolean value with its default.
using System;

namespace Melmedex.Core.DataSpecs
{
    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Property)]
    public class BooleanSpec : SpecAttribute
    {
        public bool Default { get; set; }
    }
}
