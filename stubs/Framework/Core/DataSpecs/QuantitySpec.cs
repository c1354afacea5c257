// Host stand-in: the value spec of a quantity parameter, with its bounds.
namespace Melmedex.Core.DataSpecs
{
    public partial class QuantitySpec : DataSpec
    {
        public QuantitySpec() : base(null, typeof(Melmedex.Core.Units.Quantity)) { }
        public object Min { get; set; }
        public object Max { get; set; }
    }
}
