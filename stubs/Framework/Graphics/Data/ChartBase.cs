// Host stand-in: the base of charts.
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataSpecs;

namespace Melmedex.Graphics.Data
{
    [DataEntity("ChartBase")]
    public class ChartBase : DataObject
    {
        public ChartBase() { }
        public ChartBase(string name, DataObjectContainer container) : base(name, container) { }
        [Spec] public bool Enabled { get; set; } = true;
        [Spec] public DataReferenceSet Variables { get; set; } = new DataReferenceSet();
    }
}
