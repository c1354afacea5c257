// Host stand-in: the spec of a member holding a file path.
using System;

namespace Melmedex.Core.DataSpecs
{
    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Property)]
    public class FilePathSpec : SpecAttribute { }
}
