// Host stand-in: the spec of a member holding a quantity.
namespace Melmedex.Core.DataSpecs
{
    public class QuantitySpec : MemberSpec
    {
        public string QuantityName { get; set; }
    }
}
