// Host stand-in: members part 002 calls.
using System.Collections.Generic;
using System.Linq;
using Melmedex.Core.DataModel.ProjectSystem;

namespace Melmedex.ProjectSchematic.Data
{
    public partial class SystemEntity
    {
        /// <summary>The containers of the system's components.</summary>
        public List<DataContainerReference> ContainsContainers
        {
            get { var p = ProjectHolder.Current; return p == null ? new List<DataContainerReference>() : Components.Select(c => p.TryBind<ComponentEntity>(c)).Where(c => c != null && c.Container != null).Select(c => c.Container).ToList(); }
        }
    }
}
