// Host stand-in: members part 005 calls.
namespace Melmedex.Core.DataSpecs
{
    public partial class SpecAttribute
    {
        public string DeprecatedAlias { get; set; }
    }
}
