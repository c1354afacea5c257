// Host stand-in: members part 006 calls.
using Melmedex.Core.DataModel.ProjectSystem;

namespace Melmedex.ProjectSchematic.Data
{
    public partial class ComponentEntity
    {
        /// <summary>The component's container, under the name the add-ins read it by.</summary>
        public DataContainerReference DataContainer { get { return Container; } }
    }
}
