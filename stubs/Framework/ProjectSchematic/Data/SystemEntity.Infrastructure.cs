// Host stand-in: members part 001 calls.
using System.Collections.Generic;
using Melmedex.Core.DataModel.ProjectSystem;

namespace Melmedex.ProjectSchematic.Data
{
    public partial class SystemEntity
    {
        /// <summary>The containers of the system's components.</summary>
        public IEnumerable<DataContainerReference> ContainsContainers
        {
            get
            {
                var project = ProjectHolder.Current;
                foreach (var reference in Components)
                {
                    var component = project == null ? null : project.TryBind<ComponentEntity>(reference);
                    if (component != null && component.Container != null) yield return component.Container;
                }
            }
        }
    }
}
