// Host stand-in: the upstream containers of a container, by transfer type; read-only to its users, filled by the schematic.
using System.Collections.Generic;
using Melmedex.Core.DataModel.ProjectSystem;

namespace Melmedex.ProjectSchematic
{
    public partial class SourceContainerDictionary : Melmedex.Utilities.Collections.ReadOnlyDictionary<string, List<DataContainerReference>>
    {
        private readonly IDictionary<string, List<DataContainerReference>> sources;

        public SourceContainerDictionary() : this(new Dictionary<string, List<DataContainerReference>>()) { }

        public SourceContainerDictionary(IDictionary<string, List<DataContainerReference>> sources) : base(sources) { this.sources = sources; }

        public new List<DataContainerReference> this[string transferType]
        {
            get { return sources[transferType]; }
            set { sources[transferType] = value; }
        }
    }
}
