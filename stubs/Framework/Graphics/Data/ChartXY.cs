// Host stand-in: an x-y chart: its axes and curves.
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataSpecs;

namespace Melmedex.Graphics.Data
{
    [DataEntity("ChartXY")]
    public class ChartXY : ChartBase
    {
        public ChartXY() { }
        public ChartXY(string name, DataObjectContainer container) : base(name, container) { }
        [Spec] public string Title { get; set; }
        [Spec] public DataReference XAxis { get; set; }
        [Spec] public DataReference YAxis { get; set; }
    }
}
