// Host stand-in: members part 004 calls.
namespace Melmedex.Core.DataSpecs
{
    public partial class SpecAttribute
    {
        public string[] OptionLabels { get; set; }
    }
}
