// Host stand-in: the specification of a preference or member chosen from named options.
namespace Melmedex.Core.DataSpecs
{
    public partial class OptionSpec : DataSpec
    {
        public OptionSpec() : base(null, typeof(string)) { }
        public string[] Options { get; set; }
        public string[] OptionLabels { get; set; }
        public object Default { get; set; }
    }
}
