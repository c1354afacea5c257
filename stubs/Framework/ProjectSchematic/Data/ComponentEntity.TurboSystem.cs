// Host stand-in: members part 005 calls.
using System.Collections.Generic;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataSpecs;

namespace Melmedex.ProjectSchematic.Data
{
    public partial class ComponentEntity
    {
        /// <summary>Components of other systems linked in as sources (AddSourceToComponent).</summary>
        [Spec] public List<DataReference> AddedSources = new List<DataReference>();
        /// <summary>The stand-in shares no component data between systems.</summary>
        [Spec(IsPersistent = false)]
        public ComponentShare DataSharing { get { return ComponentShare.None; } }
    }
}
