// Host stand-in: members part 005 calls.
using Melmedex.Core.DataSpecs;

namespace Melmedex.Core.FileManagement
{
    public partial class FileReference
    {
        /// <summary>Whether the registered file is on disk.</summary>
        [Spec(IsPersistent = false)] public bool Exists { get { return Location != null && System.IO.File.Exists(Location); } }
    }
}
