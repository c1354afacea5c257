// Host stand-in: the specification of a boolean preference or member.
namespace Melmedex.Core.DataSpecs
{
    public partial class BooleanSpec : DataSpec
    {
        public BooleanSpec() : base(null, typeof(bool)) { }
        public object Default { get; set; }
    }
}
