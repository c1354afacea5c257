// Host stand-in: a unit system of the project.
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataSpecs;

namespace Melmedex.Units.DataModel
{
    [DataEntity("UnitSystem")]
    public class UnitSystemEntity : DataObject
    {
        public UnitSystemEntity() { }
        public UnitSystemEntity(string name, DataObjectContainer container) : base(name, container) { UnitSystemName = name; }
        [Spec] public string UnitSystemName { get; set; }
    }
}
