// Host stand-in: members part 002 calls.
namespace Melmedex.Core.DataSpecs
{
    /// <summary>A file path is a text value.</summary>
    public partial class FilePathSpec : StringSpec
    {
    }
}
