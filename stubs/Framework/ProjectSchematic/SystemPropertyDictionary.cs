// Host stand-in: the properties of a system by name.
using System.Collections.Generic;

namespace Melmedex.ProjectSchematic
{
    public partial class SystemPropertyDictionary : Dictionary<string, object>
    {
    }
}
