// Host stand-in: the spec of a member chosen from a list of options.
namespace Melmedex.Core.DataSpecs
{
    public class OptionSpec : DataSpec
    {
        public OptionSpec() : base(null, typeof(string)) { }
        public OptionSpec(string name, System.Type dataType) : base(name, dataType) { }
        public string[] Options { get; set; }
        public string[] OptionLabels { get; set; }
        public object Default { get; set; }
    }
}
