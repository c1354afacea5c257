// Host stand-in: a component's own limits on parallel solving when design points are updated through the remote solve manager.
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataSpecs;

namespace Melmedex.ProjectSchematic.Data
{
    [DataEntity("ComponentSettingsForRsmDpUpdate", Usage = SpecUsage.Input)]
    public partial class ComponentSettingsForRsmDpUpdateEntity : DataObject
    {
        public ComponentSettingsForRsmDpUpdateEntity() { }
        public ComponentSettingsForRsmDpUpdateEntity(string name, DataObjectContainer container) : base(name, container) { }

        [Spec(Default = false)]
        public bool SerialOnly { get; set; }

        [Spec(Default = false)]
        public bool UseLimitOnNumberOfCores { get; set; }

        [Spec(Default = 1)]
        public int LimitOnNumberOfCores { get; set; } = 1;
    }
}
