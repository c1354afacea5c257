// Host stand-in: the spec of one member of a data entity type, as the applicability and option code edits it.
namespace Melmedex.Core.DataSpecs
{
    public class MemberSpec
    {
        public string Name { get; set; }
        public SpecUsage Usage { get; set; }
        public SpecAccess Access { get; set; }
        public ExposureLevel Exposure { get; set; }
        public string Label { get; set; }
        public object Default { get; set; }
    }
}
