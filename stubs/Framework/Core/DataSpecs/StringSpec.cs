// Host stand-in: the spec of a text member.
namespace Melmedex.Core.DataSpecs
{
    public class StringSpec : DataSpec
    {
        public StringSpec() : base(null, typeof(string)) { }
    }
}
