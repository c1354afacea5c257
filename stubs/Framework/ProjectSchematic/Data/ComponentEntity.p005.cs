// Host stand-in: members part 005 calls.
using Melmedex.Core.DataSpecs;

namespace Melmedex.ProjectSchematic.Data
{
    public partial class ComponentEntity
    {
        /// <summary>The stand-in shares no component data between systems.</summary>
        [Spec(IsPersistent = false)]
        public ComponentShare DataSharing { get { return ComponentShare.None; } }
    }
}
