// Host stand-in: the upstream containers of a container, grouped by transfer type.
using System;
using System.Collections.Generic;
using Melmedex.Core.DataModel.ProjectSystem;

namespace Melmedex.ProjectSchematic
{
    [Serializable]
    public class SourceContainerDictionary : Dictionary<string, List<DataContainerReference>>
    {
        public SourceContainerDictionary() { }
        public SourceContainerDictionary(IDictionary<string, List<DataContainerReference>> sources) : base(sources) { }
        protected SourceContainerDictionary(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context) { }
    }
}
