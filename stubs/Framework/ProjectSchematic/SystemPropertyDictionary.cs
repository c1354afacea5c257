// Host stand-in: the properties of a system by name.
using System;
using System.Collections.Generic;

namespace Melmedex.ProjectSchematic
{
    [Serializable]
    public partial class SystemPropertyDictionary : Dictionary<string, List<string>>
    {
        public SystemPropertyDictionary() { }
        protected SystemPropertyDictionary(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context) { }
    }
}
