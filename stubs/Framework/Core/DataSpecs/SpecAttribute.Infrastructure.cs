// Host stand-in: members part 001 calls.
namespace Melmedex.Core.DataSpecs
{
    public partial class SpecAttribute
    {
        public string[] Options { get; set; }
        public string[] OptionLabels { get; set; }
        public System.Type SpecType { get; set; }
    }
}
