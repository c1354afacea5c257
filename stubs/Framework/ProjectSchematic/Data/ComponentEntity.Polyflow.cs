// Host stand-in: members part 003 reads (by property name).
using System.Collections.Generic;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataSpecs;

namespace Melmedex.ProjectSchematic.Data
{
    public partial class ComponentEntity
    {
        /// <summary>The component's data container.</summary>
        [Spec(IsPersistent = false)]
        public DataContainerReference DataContainer { get { return Container; } }

        /// <summary>The state the component's last failed update left, if one failed.</summary>
        [Spec]
        public State? ComponentStateOnLastFailure;

        [Spec(IsPersistent = false)]
        public List<DataReference> DependsOnComponents
        {
            get { return ProjectHolder.Current == null ? new List<DataReference>() : ComponentEntityReader.GetDependsOnComponents(GetDataReference(), ProjectHolder.Current); }
        }
    }
}
