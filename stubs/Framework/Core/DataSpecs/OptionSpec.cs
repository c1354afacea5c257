// Host stand-in: the spec of a member chosen from a list of options.
namespace Melmedex.Core.DataSpecs
{
    public class OptionSpec : MemberSpec
    {
        public string[] Options { get; set; }
        public string[] OptionLabels { get; set; }
    }
}
