// Host stand-in: the specification of an enumeration member.
namespace Melmedex.Core.DataSpecs
{
    public partial class EnumSpec<T> : DataSpec
    {
        public EnumSpec() : base(null, typeof(T)) { }
        public EnumSpec(string name) : base(name, typeof(T)) { }
    }
}
