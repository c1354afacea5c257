// Host stand-in: the upstream containers of a container, by transfer type.
using System.Collections.Generic;
using Melmedex.Core.DataModel.ProjectSystem;

namespace Melmedex.ProjectSchematic
{
    public partial class SourceContainerDictionary : Dictionary<string, List<DataContainerReference>>
    {
        public SourceContainerDictionary() { }
        public SourceContainerDictionary(IDictionary<string, List<DataContainerReference>> sources) : base(sources) { }
    }
}
