// Host stand-in: the upstream containers of a container, by transfer type.
using System.Collections.Generic;
using Melmedex.Core.DataModel.ProjectSystem;

namespace Melmedex.ProjectSchematic
{
    public partial class SourceContainerDictionary : Melmedex.Utilities.Collections.ReadOnlyDictionary<string, List<DataContainerReference>>
    {
        public SourceContainerDictionary() : this(new Dictionary<string, List<DataContainerReference>>()) { }
        public SourceContainerDictionary(IDictionary<string, List<DataContainerReference>> sources) : base(sources) { }
    }
}
