// Host stand-in: the spec of a member or parameter holding a file path.
namespace Melmedex.Core.DataSpecs
{
    public partial class FilePathSpec : SpecAttribute { }
}
