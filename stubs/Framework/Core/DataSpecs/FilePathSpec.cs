// Host stand-in: the value spec of a parameter holding a file path.
namespace Melmedex.Core.DataSpecs
{
    public partial class FilePathSpec { }
}
