// Host stand-in: whether an external file or folder goes into a project archive.
namespace Melmedex.Core.DataModel.DataObjects
{
    public enum ExternalPathArchiveOption { Archive, DoNotArchive }
}
