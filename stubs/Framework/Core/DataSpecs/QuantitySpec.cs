// Host stand-in: the specification of a quantity member.
namespace Melmedex.Core.DataSpecs
{
    public partial class QuantitySpec : DataSpec
    {
        public QuantitySpec() : base(null, typeof(Melmedex.Core.Units.Quantity)) { }
    }
}
