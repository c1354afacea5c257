// Host stand-in: the specification of a text member.
namespace Melmedex.Core.DataSpecs
{
    public partial class StringSpec : DataSpec
    {
        public StringSpec() : base(null, typeof(string)) { }
    }
}
