// Host stand-in: members part 003 calls.
using Melmedex.Core.DataSpecs;

namespace Melmedex.ProjectSchematic.Data
{
    public partial class SystemEntity
    {
        /// <summary>The system's folder name under the design point folder.</summary>
        [Spec(IsPersistent = false)]
        public string UniqueSystemDirectoryName { get { return Name; } }
    }
}
