// Host stand-in: a chart curve: the references of its x and y data.
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataSpecs;

namespace Melmedex.Graphics.Data
{
    [DataEntity("VariableXY")]
    public class VariableXY : DataObject
    {
        public VariableXY() { }
        public VariableXY(string name, DataObjectContainer container) : base(name, container) { }
        [Spec] public string Label { get; set; }
        [Spec] public string DisplayText { get { return Label; } set { Label = value; } }
        [Spec] public DataReference XData { get; set; }
        [Spec] public DataReference YData { get; set; }
    }
}
