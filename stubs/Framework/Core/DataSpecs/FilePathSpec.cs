// Host stand-in: the spec of a member holding a file path.
namespace Melmedex.Core.DataSpecs
{
    public class FilePathSpec : StringSpec { }
}
