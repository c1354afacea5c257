// Host stand-in: a continuous chart axis with its range.
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataSpecs;

namespace Melmedex.Graphics.Data
{
    [DataEntity("AxisContinuous")]
    public class AxisContinuous : DataObject
    {
        public AxisContinuous() { }
        public AxisContinuous(string name, DataObjectContainer container) : base(name, container) { }
        [Spec] public string Label { get; set; }
        [Spec] public double RangeMin { get; set; }
        [Spec] public double RangeMax { get; set; } = 1;
        [Spec] public bool Logarithmic { get; set; }
        [Spec] public bool AutoScale { get; set; } = true;
    }
}
